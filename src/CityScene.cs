using UnityEngine;

/// <summary>
/// City scene: ground where no cave is built and, in endless mode, a set of buildings by every
/// pipe; each visit of the city shows the next set.
/// </summary>
public class CityScene : Scene
{
    private int m_iBuildingSet;

    public CityScene(int sceneTypeId, int sceneLevelId, int[] arrCaveData)
        : base(sceneTypeId, sceneLevelId, arrCaveData)
    {
        InitGround(EuSceneType.eu_scene_city);
    }

    public CityScene()
    {
        InitGround(EuSceneType.eu_scene_city);
        m_oObstacleMgr = new EndlessModeObstacleMgr(EuSceneType.eu_scene_city);

        if (CGameDataMgr.g_euPhoneConfig != EuPhoneConfiguration.eu_config_smallphone)
        {
            string[] str = { "Scene/City/_building1", "Scene/City/_building2", "Scene/City/_building3" };
            m_oAutoCreateSceneElemPool = new CScenePool(str);
        }
    }

    /// <summary>
    /// The city's layout is flat, as ConvertSceneData writes it for the city.
    /// </summary>
    public override void LoadFileData(string filePath)
    {
        LayFileData(filePath);
    }

    public void ShiftBuildingSet()
    {
        m_iBuildingSet = (m_iBuildingSet + 1) % 3;
    }

    protected override void GenerateSceneElementInEndlessMode(int pipeIndex, int pipeId, ComponentData pipeData)
    {
        base.GenerateSceneElementInEndlessMode(pipeIndex, pipeId, pipeData);

        if (m_oAutoCreateSceneElemPool == null)
        {
            return;
        }

        ElemInPipe elemInPipe = new ElemInPipe();
        CreateItem(m_iBuildingSet, pipeData.transform.position, pipeData.transform.forward, elemInPipe);
        m_dictElemInPipe.Add(pipeIndex, elemInPipe);
    }
}
