using FileHelpers;

/// <summary>
/// One text of the game in each language; columns map to fields in declaration order.
/// </summary>
[DelimitedRecord("\t")]
[IgnoreFirst(1)]
[IgnoreCommentedLines("//")]
public class ConfigStringItem
{
    public int id;
    [FieldNullValue(typeof(string), "")] public string en;
    [FieldNullValue(typeof(string), "")] public string vn;
    [FieldNullValue(typeof(string), "")] public string jp;
}
