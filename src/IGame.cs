/// <summary>
/// Contract for any object that can start the game.
/// </summary>
public interface IGame
{
    void StartGame();
}
