/*
 * Runs an exit confirmation form. While the form exists it blocks gestures. It records open, exit
 * and close analytics events under one store-specific key. It accepts at most one answer, which
 * either quits the application or destroys the form.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class ExitFormControllerUni : BaseParentalGateController
{
  private bool _answerDone;

  public void SelectAnswer(ExitFormSelectAnswer.ExitFormAnswerType answer)
  {
    // _answerDone makes the first accepted answer final, so a second tap (for example, both
    // buttons pressed in quick succession) is ignored.
    if (_answerDone)
    {
      return;
    }

    // No answer is taken once the inherited _isDestroying flag is set.
    if (_isDestroying)
    {
      return;
    }
    MgAudioHelper.Click();
    // The flag is set before branching, so the quit path also counts as answered.
    _answerDone = true;

    if (answer == ExitFormSelectAnswer.ExitFormAnswerType.ExitGame)
    {
      string analyticsString = AnalyticsKey.Create(new MtkAnalyticsKey("as", "butExit").SetStore());
      AnalyticsService.instance.TrackEvent(analyticsString, new Dictionary<string, object> { { "action", "exit" }});
      
      Application.Quit();
    }
    else
    {
      string analyticsString = AnalyticsKey.Create(new MtkAnalyticsKey("as", "butExit").SetStore());
      AnalyticsService.instance.TrackEvent(analyticsString, new Dictionary<string, object> { { "action", "close" } });
      // Destroying the form runs OnDestroy, which turns the gesture recognizers back on.
      Destroy(gameObject);
    }
  }

  /// <summary>
  /// Sets the DummyView flag and turns off all gesture recognizers while the form is open;
  /// OnDestroy leaves DummyView set (no view open) and turns the recognizers back on.
  /// </summary>
  private void Awake()
  {
    AppState.instance.uiViewMode |= MageAppUIViewMode.DummyView;
    TouchKit.enabledGestureRecognizers(false);
    
    string analyticsString = AnalyticsKey.Create(new MtkAnalyticsKey("as", "butExit").SetStore());
    Analytics.CustomEvent(analyticsString, new Dictionary<string, object> { { "action", "open" } });
  }

  private void OnDestroy()
  {
    AppState.instance.uiViewMode |= MageAppUIViewMode.DummyView;
    TouchKit.enabledGestureRecognizers(true);
  }
}
