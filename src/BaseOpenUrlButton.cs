using System;
using UnityEngine;

/// <summary>
/// Base of the buttons that leave the app (store, review, links); widgetSettings.parentalGate says
/// whether the subclass must pass the parental gate first.
/// </summary>
public abstract class BaseOpenUrlButton : ButtonWidget
{
	[Serializable]
	public class WidgetSettings
	{
		public bool parentalGate = true;
	}

	public WidgetSettings widgetSettings = new WidgetSettings();
}
