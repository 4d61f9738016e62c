/// <summary>
/// Implementers position themselves from the progress factor passed to SetFollowPos.
/// </summary>
public interface ILoadingProgress
{
    void SetFollowPos(float factor);
}
