/// <summary>
/// Bit flags for swipe directions; Down is 16, so All equals 1 | 2 | 4 | 16 = 23.
/// </summary>
[System.Flags]
public enum TKSwipeDirection
{
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 16,
	Horizontal = Left | Right,
	Vertical = Up | Down,
	All = Horizontal | Vertical
}
