/// <summary>
/// One argument-less callback that an implementer receives through OnPreGame.
/// </summary>
public interface IOnPreGame
{
    void OnPreGame();
}
