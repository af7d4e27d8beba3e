/// <summary>
/// Another player as the game shows them.
/// </summary>
public class Friend
{
    public string id;
    public string name;
    public string urlAvatar;
}
