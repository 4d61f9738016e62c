/// <summary>
/// Forest scene: ground where no cave is built; the caves darken the light (SceneMgr).
/// </summary>
public class ForestScene : Scene
{
    public ForestScene(int sceneTypeId, int sceneLevelId, int[] arrCaveData)
        : base(sceneTypeId, sceneLevelId, arrCaveData)
    {
        InitGround(EuSceneType.eu_scene_forest);
    }

    public ForestScene()
    {
        InitGround(EuSceneType.eu_scene_forest);
        m_oObstacleMgr = new EndlessModeObstacleMgr(EuSceneType.eu_scene_forest);
    }
}
