using FileHelpers;

/// <summary>
/// One player level: the total xp that reaches it, its payout rate in percent (100 leaves the
/// payout percents as they are) and its highest bet.
/// </summary>
[DelimitedRecord("\t")]
[IgnoreFirst(1)]
[IgnoreCommentedLines("//")]
public class ConfigLevelRecord
{
    public int level;
    public int xp;
    public float payoutRate;
    public int maxBet;
}
