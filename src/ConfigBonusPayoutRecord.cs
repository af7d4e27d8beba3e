/*
 * Holds one tab-separated row of bonus payout settings and rolls which payout tier applies.
 * Columns map to fields in declaration order, so reordering the fields changes how rows parse.
 * getWinCoin and getWinFreeSpin share one pattern: roll 0 to 99, choose a tier string, then split
 * it on ';' into a Vector2. getWinCoin reads the coin strings and getWinFreeSpin reads the fs_
 * strings.
 */
using UnityEngine;

using FileHelpers;
using GFramework;

/// <summary>
/// Skips the header line and any line starting with //.
/// </summary>
[DelimitedRecord("\t")]
[IgnoreFirst(1)]
[IgnoreCommentedLines("//")]
public class ConfigBonusPayoutRecord
{
	public int		sceneID;
    public int      bonusID;
    public string   bonusName;
    /// <summary>
    /// An empty cell becomes "0;0", which parses to Vector2 (0, 0).
    /// </summary>
    [FieldNullValue(typeof(string), "0;0")] public string winBig;
    [FieldNullValue(typeof(string), "0;0")] public string winMedium;
    [FieldNullValue(typeof(string), "0;0")] public string winSmall;
    [FieldNullValue(typeof(string), "0;0")] public string winLittle;

    [FieldNullValue(typeof(string), "0;0")] public string fs_winBig;
    [FieldNullValue(typeof(string), "0;0")] public string fs_winMedium;
    [FieldNullValue(typeof(string), "0;0")] public string fs_winSmall;
    [FieldNullValue(typeof(string), "0;0")] public string fs_winLittle;

    public float    winBigRate;
    public float    winMediumRate;
    public float    winSmallRate;
    public float    winLittleRate;

    public ConfigBonusPayoutRecord()
    {
    }

    public Vector2 getWinCoin()
    {
        string winRate = "0;0";

        int r = SGUtil.rand.Next(100);
        // Each rate is scaled by 100 and compared on its own rather than summed: with winBigRate
        // 0.1 and winMediumRate 0.3, r = 20 picks winMedium.
        if (r < winBigRate * 100)
        {
            winRate = winBig;
        }
        else if (r < winMediumRate * 100)
        {
            winRate = winMedium;
        }
        else if (r < winSmallRate * 100)
        {
            winRate = winSmall;
        }
        else
        {
            winRate = winLittle;
        }

        string[] winRateSplit = winRate.Split(';');
        // Only a string with exactly two parts yields a vector; int.Parse throws if either part is
        // not an integer.
        if (winRateSplit.Length == 2)
        {
            return new Vector2(int.Parse(winRateSplit[0]), int.Parse(winRateSplit[1]));
        }
        return Vector2.zero;
    }

    public Vector2 getWinFreeSpin()
    {
        string winFreeSpinRate = "0;0";

        int r = SGUtil.rand.Next(100);
        Debug.Log(r);

        if (r < winBigRate * 100)
        {
            winFreeSpinRate = fs_winBig;
        }
        else if (r < winMediumRate * 100)
        {
            winFreeSpinRate = fs_winMedium;
        }
        else if (r < winSmallRate * 100)
        {
            winFreeSpinRate = fs_winSmall;
        }
        else
        {
            winFreeSpinRate = fs_winLittle;
        }

        Debug.Log(winFreeSpinRate);
        string[] winRateSplit = winFreeSpinRate.Split(';');
        if (winRateSplit.Length == 2)
        {
            return new Vector2(int.Parse(winRateSplit[0]), int.Parse(winRateSplit[1]));
        }
        return Vector2.zero;
    }
}
