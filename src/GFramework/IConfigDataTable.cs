namespace GFramework
{
    /// <summary>
    /// A configuration table loaded from one or more data files appended together.
    /// </summary>
    public interface IConfigDataTable
    {
        void BeginLoadAppend();
        void LoadFromAssetPath(string path);
        void EndLoadAppend();
        string GetName();
    }
}
