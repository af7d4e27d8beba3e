namespace Framework.Network
{
    /// <summary>
    /// The base of the answers of the game's web service.
    /// </summary>
    public class ResponseParams
    {
    }
}
