/// <summary>
/// The kind of machine: the five-reel main game or the three-reel special game.
/// </summary>
public enum eGameType
{
    NORMAL,
    SPECIAL
}
