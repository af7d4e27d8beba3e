namespace Framework
{
    /// <summary>
    /// A plain class with one shared instance, made on first use.
    /// </summary>
    public class BaseSingleton<T> where T : class, new()
    {
        static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                }
                return mInstance;
            }
        }
    }
}
