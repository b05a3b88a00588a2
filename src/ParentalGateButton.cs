using UnityEngine;

/// <summary>
/// A tappable child of the parental gate: a tap answers the gate with its choice, or closes the
/// gate when it is the close child.
/// </summary>
public class ParentalGateButton : ButtonWidget
{
	public int choice;
	public bool isClose;

	protected override void DoTouch()
	{
		ParentalGateController gate = GetComponentInParent<ParentalGateController>();
		if (isClose)
			gate.Close();
		else
			gate.Answer(choice);
	}
}
