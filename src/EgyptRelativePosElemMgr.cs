/// <summary>
/// Configures the dependent element manager for the desert with no tree texture, loading placements
/// from a fixed data file and pooling eight palace prefabs.
/// </summary>
public class EgyptRelativePosElemMgr : DependPipeElem
{
    public EgyptRelativePosElemMgr() : base(null)
    {
        string[] str = { "Scene/Palace/statueGuard", "Scene/Palace/torch", "Scene/Palace/coffinNoMummy", "Scene/Palace/coffinWithMummy", "Scene/Palace/mask", "Scene/Palace/statueDog", "Scene/Palace/coffin", "Scene/Palace/statueLion_b" };
        Init("Data/SceneData/EgyptDesertRelativePipeData", str);
    }
}
