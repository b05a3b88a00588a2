/*
 * A button widget that passes its configured Answer to the exit form controller on the linked
 * GameObject when its action fires.
 */
using MTK;
using UnityEngine;

public class ExitFormSelectAnswer : BaseSelectedButtonWidget
{
  public GameObject ExitFormController;
  private ExitFormControllerUni _controller;
  public ExitFormAnswerType Answer;

  public enum ExitFormAnswerType
  {
    CloseForm,
    ExitGame
  }

  protected override void DoAction()
  {
    if (_controller != null)
    {
      _controller.SelectAnswer(Answer);
    }
  }

  private void TouchAction()
  {
    MgAudioHelper.Click();
    DoAction();
  }

  private void Start()
  {
    if (ExitFormController != null)
    {
      // If ExitFormController is unassigned or lacks the component, _controller stays null and
      // DoAction does nothing.
      _controller = ExitFormController.GetComponent<ExitFormControllerUni>();
    }
  }
}
