using GFramework;

public class ConfigLevel : GConfigDataTable<ConfigLevelRecord>
{
    public ConfigLevel() : base("ConfigLevel")
    {
    }

    protected override void OnDataLoaded()
    {
        RebuildIndexField<int>("level");
    }

    /// <summary>
    /// The record of that level, or null past the last level.
    /// </summary>
    public ConfigLevelRecord GetLevel(int _level)
    {
        return FindRecordByIndex<int>("level", _level);
    }

    /// <summary>
    /// The level's payout rate as a factor: 100 percent gives 1.
    /// </summary>
    public float GetPayoutRateByLevel(int _level)
    {
        ConfigLevelRecord record = GetLevel(_level);
        return record == null ? 1f : record.payoutRate / 100f;
    }

    /// <summary>
    /// The total xp that reaches that level; past the last level no xp reaches it.
    /// </summary>
    public int GetXPByLevel(int _level)
    {
        ConfigLevelRecord record = GetLevel(_level);
        return record == null ? int.MaxValue : record.xp;
    }
}
