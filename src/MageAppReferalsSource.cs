using System;

/// <summary>
/// Источники входа в игру
/// </summary>
[Serializable]
public enum MageAppReferalsSource
{
	Push,
	Cross,
	/// <summary>
	/// Push is 0, Cross is 1, and Other is pinned to 5.
	/// </summary>
	Other = 5
}
