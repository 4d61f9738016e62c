/// <summary>
/// Camera settings held by SlideDataMgr; only stored there.
/// </summary>
public class CameraData
{
}
