/// <summary>
/// Forest scene: ground where no cave is built; the caves darken the light (SceneMgr).
/// </summary>
public class ForestScene : Scene
{
    public ForestScene(int scenceTypeId, int scenceLevelId, int[] arrCaveData)
        : base(scenceTypeId, scenceLevelId, arrCaveData)
    {
        InitGround(EuSceneType.eu_scene_forest);
    }

    public ForestScene()
    {
        InitGround(EuSceneType.eu_scene_forest);
        m_oObstacleMgr = new EndlessModeObstacleMgr(EuSceneType.eu_scene_forest);
    }
}
