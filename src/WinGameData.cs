using System.Collections.Generic;

/// <summary>
/// The result of one spin: the winning lines, the free spins the scatters give, and whether a line of
/// bonus symbols opens the bonus game.
/// </summary>
public class WinGameData
{
    public List<WinLineData> winLines = new List<WinLineData>();
    public int freeSpinsAmount;
    public bool isMiniGameBonus;
    public float TotalWinAmount;
}
