/// <summary>
/// Two argument-less callbacks that an implementer receives, one for pressed and one for unpressed.
/// </summary>
public interface IButtonGameListener
{
    void OnButtonPressed();

    void OnButtonUnpressed();
}
