using System;
using UnityEngine;

/// <summary>
/// Horizontal scroll strip; the strip's position is its transform, settings.itemWidth the width of
/// one item (the step the strip stops on).
/// </summary>
public class HScrollProxyWidget : MonoBehaviour
{
	[Serializable]
	public class Settings
	{
		public float itemWidth;
	}

	public Settings settings = new Settings();
}
