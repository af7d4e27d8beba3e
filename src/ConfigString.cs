using GFramework;

public class ConfigString : GConfigDataTable<ConfigStringItem>
{
    public ConfigString() : base("ConfigString")
    {
    }

    protected override void OnDataLoaded()
    {
        RebuildIndexField<int>("id");
    }

    /// <summary>
    /// The text with that id, or null when there is none.
    /// </summary>
    public ConfigStringItem GetStringItem(int _id)
    {
        return FindRecordByIndex<int>("id", _id);
    }
}
