/// <summary>
/// One argument-less callback that an implementer receives through OnDestroyBall.
/// </summary>
public interface IOnDestroyBall
{
    void OnDestroyBall();
}
