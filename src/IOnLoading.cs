/// <summary>
/// One argument-less callback that an implementer receives through OnLoading.
/// </summary>
public interface IOnLoading
{
    void OnLoading();
}
