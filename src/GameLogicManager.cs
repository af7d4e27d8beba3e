/// <summary>
/// Makes the game logic of a machine.
/// </summary>
public class GameLogicManager
{
    public GameLogic CreateGameLogic(eGameType _gameType)
    {
        return new GameLogic();
    }
}
