/// <summary>
/// A plain class with one shared instance, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    public static T instance
    {
        get { return Framework.BaseSingleton<T>.Instance; }
    }
}
