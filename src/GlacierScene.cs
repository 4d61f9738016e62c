/// <summary>
/// Glacier scene: ground where no cave is built.
/// </summary>
public class GlacierScene : Scene
{
    public GlacierScene(int sceneTypeId, int sceneLevelId, int[] arrCaveData)
        : base(sceneTypeId, sceneLevelId, arrCaveData)
    {
        InitGround(EuSceneType.eu_scene_glacier_jokul);
    }

    public GlacierScene()
    {
        InitGround(EuSceneType.eu_scene_glacier_jokul);
        m_oObstacleMgr = new EndlessModeObstacleMgr(EuSceneType.eu_scene_glacier_jokul);
    }

    /// <summary>
    /// The glacier's layout is flat, as ConvertSceneData writes it for the glacier.
    /// </summary>
    public override void LoadFileData(string filePath)
    {
        LayFileData(filePath);
    }
}
