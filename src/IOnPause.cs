/// <summary>
/// One argument-less callback that an implementer receives through OnPause.
/// </summary>
public interface IOnPause
{
    void OnPause();
}
