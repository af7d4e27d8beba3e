/// <summary>
/// String constants that pair a short field name with the full name of each scene.
/// </summary>
public class SGScenes
{
    public const string Splash = "Scene_Splash";
    public const string Loading = "Scene_Loading";
    public const string Chat = "Scene_Chat";
    public const string MainMenu = "Scene_Menu";
    public const string ComeBackChat = "Scene_ComeBackChat";
    public const string MainGame = "Scene_MainGame";
    public const string Inbox = "Scene_Inbox";
    public const string Special = "Scene_Special";
}
