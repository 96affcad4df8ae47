/// <summary>
/// One argument-less callback that an implementer receives through OnGame.
/// </summary>
public interface IOnGame
{
    void OnGame();
}
