/// <summary>
/// BallIsNear and BallIsFar are argument-less callbacks that an implementer receives.
/// </summary>
public interface IBallIsNearListener
{
    void BallIsNear();

    void BallIsFar();
}
