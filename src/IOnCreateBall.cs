/// <summary>
/// One argument-less callback that an implementer receives through OnCreateBall.
/// </summary>
public interface IOnCreateBall
{
    void OnCreateBall();
}
