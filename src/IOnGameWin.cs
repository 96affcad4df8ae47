/// <summary>
/// One argument-less callback that an implementer receives through OnGameWin.
/// </summary>
public interface IOnGameWin
{
    void OnGameWin();
}
