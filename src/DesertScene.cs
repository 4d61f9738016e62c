/*
 * Builds the desert palace scene by adding ground, obstacles and palace decorations along each
 * pipe, in either level or endless mode, and releases them when a pipe is recovered. Init prepares
 * the pools and the dependent element manager but does nothing on the small phone configuration,
 * so the generation paths return before touching them there. Obstacles are created on every
 * configuration.
 */
using UnityEngine;

public class DesertScene : Scene
{
    EgyptRelativePosElemMgr m_oDependPipeElemMgr;

    public DesertScene(int sceneTypeId, int sceneLevelId, int[] arrCaveData)
        : base(sceneTypeId, sceneLevelId, arrCaveData)
    {
        Init();
    }

    public DesertScene()
    {
        Init();

        // Only the parameterless constructor creates the endless obstacle manager here.
        m_oObstacleMgr = new EndlessModeObstacleMgr(EuSceneType.eu_scene_desert);
    }

    public void Init()
    {
        if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
        {
            return;
        }

        string[] str = { "Scene/Palace/coffinWithMummy", "Scene/Palace/torch", "Scene/Palace/door" };
        m_oAutoCreateSceneElemPool = new CScenePool(str);
        m_oDependPipeElemMgr = new EgyptRelativePosElemMgr();
        m_oGroundPool = new PipeGroundPool(EuSceneType.eu_scene_desert);
        // Registers CreatePalace as the flag-driven scene element callback.
        m_dgCreateSceneElemByFlag = CreatePalace;
    }

    void CreatePalace(int existFlag, int index, int pipeId, GameObject pipe)
    {
        // Ground is created only when the flag is 0; any other flag adds nothing.
        if (existFlag == 0)
        {
            m_oGroundPool.CreateGround(index, pipeId, pipe.transform.position, pipe.transform.eulerAngles);
        }
    }

    public override void LoadFileData(string filePath)
    {
        SceneElemName sceneElemName = new SceneElemName();
        string[] strElemName = sceneElemName.GetEgyptDesert();

        for (int i = 0; i < strElemName.Length; i++)
        {
            // Turns each name from GetEgyptDesert into a resource path under Scene/Palace before
            // the pool manager receives it.
            strElemName[i] = string.Format("Scene/Palace/{0}", strElemName[i]);
        }

        m_oSceneFileDataElemMgr = new ScenePoolMgr(strElemName, filePath);
    }

    public override void GenerateSceneElement(int pipeIndex, int pipeId, ComponentData pipeData)
    {
        // Dispatches through m_dgGenerateSceneElement to whichever mode handler it holds.
        m_dgGenerateSceneElement(pipeIndex, pipeId, pipeData);
    }

    protected override void GenerateSceneElementInLevelMode(int pipeIndex, int pipeId, ComponentData pipeData)
    {
        if (pipeData == null)
        {
            return;
        }

        CreateObstacle(pipeIndex, pipeId, pipeData.transform);

        if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
        {
            return;
        }

        CreateCaveOrGround(pipeIndex, pipeId, pipeData.gameObject);
        // Dependent elements are skipped when the cave data is missing, has no entry for
        // pipeIndex, or is nonzero at that index.
        if (m_arrCaveData != null && pipeIndex < m_arrCaveData.Length && m_arrCaveData[pipeIndex] == 0) // 创建山洞时不再在轨道附近创建
        {
            // The pipe's parent transform, not the pipe itself, is the reference for the layout
            // offsets.
            m_oDependPipeElemMgr.CreateElement(EuSceneType.eu_scene_desert, pipeData.transform.parent, pipeId, pipeIndex);
        }
        CreateManualElem(pipeIndex);
    }

    protected override void GenerateSceneElementInEndlessMode(int pipeIndex, int pipeId, ComponentData pipeData)
    {
        m_oObstacleMgr.CreateObstacle(pipeIndex, pipeId, pipeData.transform);

        if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
        {
            return;
        }

        // Endless mode passes flag 0, so every pipe gets ground.
        CreatePalace(0, pipeIndex, pipeId, pipeData.gameObject);
        m_oDependPipeElemMgr.CreateElement(EuSceneType.eu_scene_desert, pipeData.transform.parent, pipeId, pipeIndex);
    }

    /// <summary>
    /// Places mirrored pairs of items outside both edges of the pipe at every indexOff-th
    /// cross-section from beginIndex, raised by heightOff. Each point sits 0.6 of the edge-to-edge
    /// vector beyond its edge: with world left (0,0,0) and right (10,0,0), the items land at
    /// (-6,0,0) and (16,0,0). beginIndex must be at least 1 because the forward direction uses the
    /// previous left point, and arrRight must be at least as long as arrLeft.
    /// </summary>
    void CreateElement(Vector3[] arrLeft, Vector3[] arrRight, Transform trsfrmPipe, int beginIndex, int elemIndex, int indexOff, ElemInPipe elemInPipe, int heightOff)
    {
        for (int i = arrLeft.Length, index = beginIndex; index < i; index += indexOff)
        {
            Vector3 vtDir = trsfrmPipe.TransformPoint(arrLeft[index]) - trsfrmPipe.TransformPoint(arrRight[index]);
            Vector3 vtFwd = trsfrmPipe.TransformPoint(arrLeft[index]) - trsfrmPipe.TransformPoint(arrLeft[index - 1]);
            vtFwd = vtFwd.normalized;
            Vector3 vtLeftUp = trsfrmPipe.TransformPoint(arrLeft[index]);
            Vector3 vtRightUp = trsfrmPipe.TransformPoint(arrRight[index]);
            Vector3 vtTemp = vtDir * 0.6f;
            Vector3 vtTempPos = vtLeftUp + vtTemp;
            vtTempPos.y += heightOff;
            GameObject obj = CreateItem(elemIndex, vtTempPos, vtFwd, elemInPipe);
            // The opposite turns about the up axis make the two items of a pair face opposite
            // ways.
            obj.transform.Rotate(Vector3.up, -270);
            obj.transform.parent = trsfrmPipe;

            vtTempPos = vtRightUp - vtTemp;
            vtTempPos.y += heightOff;
            obj = CreateItem(elemIndex, vtTempPos, vtFwd, elemInPipe);
            obj.transform.Rotate(Vector3.up, 270);
            obj.transform.parent = trsfrmPipe;
        }
    }

    public override void RecoverSceneElement(int pipeIndex)
    {
        // The manager is null on small phones because Init returned early.
        if (m_oDependPipeElemMgr != null)
        {
            m_oDependPipeElemMgr.RecoverElement(pipeIndex);
        }

        base.RecoverSceneElement(pipeIndex);
        RecoverObstacle(pipeIndex);
    }
}
