/// <summary>
/// One argument-less callback that an implementer receives through OnEventAnimation.
/// </summary>
public interface IOnEventAnimation
{
    void OnEventAnimation();
}
