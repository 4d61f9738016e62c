/// <summary>
/// One entry of SlideDataMgr; only stored there.
/// </summary>
public class SlideData
{
}
