/// <summary>
/// The parts of the game screen, each set by its own component when it wakes or starts.
/// </summary>
public class UIManager
{
    public MachineComponent machineCom;
    public GameUIComponent gameUI;
    public ProfileHubControl hudProfile;
}
