/// <summary>
/// One winning line: which line, the symbol, how many in a row from the first reel, and its pay.
/// </summary>
public class WinLineData
{
    public int lineId;
    public int slot;
    public int count;
    public float winAmount;

    public WinLineData(int _lineId, int _slot, int _count, float _winAmount)
    {
        lineId = _lineId;
        slot = _slot;
        count = _count;
        winAmount = _winAmount;
    }
}
