/// <summary>
/// Game level kinds, with Nothing as 0 and three game types numbered 1 to 3.
/// </summary>
public enum LevelType
{
    Nothing = 0,
    BubbleGame = 1,
    ConveyerGame = 2,
    HideAndSeekGame = 3
}
