/// <summary>
/// One argument-less callback that an implementer receives through OnMap.
/// </summary>
public interface IOnMap
{
    void OnMap();
}
