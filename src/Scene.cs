using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the four scenes: per pipe it builds and recovers the props, the ground and the
/// obstacles, from the level's layout files or, in endless mode, from the endless obstacle table.
/// </summary>
public class Scene
{
    // Prefab folders under Scene/, by EuSceneType - 1
    private static string[] g_arrSceneFolder = { "City", "Forest", "Palace", "Glacier" };

    protected delegate void CreateSceneElemByFlag(int existFlag, int index, int pipeId, GameObject pipe);
    protected delegate void GenerateElem(int pipeIndex, int pipeId, ComponentData pipeData);

    protected int[] m_arrCaveData;
    protected CScenePool m_oAutoCreateSceneElemPool;
    protected PipeGroundPool m_oGroundPool;
    protected ScenePoolMgr m_oSceneFileDataElemMgr;
    protected EndlessModeObstacleMgr m_oObstacleMgr;
    protected CreateSceneElemByFlag m_dgCreateSceneElemByFlag;
    protected GenerateElem m_dgGenerateSceneElement;
    // Auto-created props of each pipe
    protected Dictionary<int, ElemInPipe> m_dictElemInPipe = new Dictionary<int, ElemInPipe>();

    private EuSceneType m_euSceneType;
    // Obstacles of the level, from Data/SceneData/Obstacle{scene}_{level}
    private ScenePoolMgr m_oObstacleElemMgr;

    public Scene()
    {
        m_dgGenerateSceneElement = GenerateSceneElementInEndlessMode;
    }

    public Scene(int sceneTypeId, int sceneLevelId, int[] arrCaveData)
    {
        m_euSceneType = (EuSceneType)sceneTypeId;
        m_arrCaveData = arrCaveData;
        m_oObstacleElemMgr = new ScenePoolMgr(GetObstaclePath(), GetObstacleFile(sceneTypeId, sceneLevelId));
        m_dgGenerateSceneElement = GenerateSceneElementInLevelMode;
    }

    /// <summary>
    /// Obstacle prefabs by element id: Obstacle/{id}; 14 to 18 are CityPipe's, 17 the warning board.
    /// </summary>
    public static string[] GetObstaclePath()
    {
        string[] arrPath = new string[(int)CityPipe.elem_RepeatStart + 1];
        for (int i = 0; i < arrPath.Length; i++)
        {
            arrPath[i] = "Obstacle/" + i;
        }
        return arrPath;
    }

    public static string GetObstacleFile(int sceneTypeId, int sceneLevelId)
    {
        return string.Format("Data/SceneData/Obstacle{0}_{1}", sceneTypeId, sceneLevelId);
    }

    public static string GetSceneFolder(EuSceneType sceneType)
    {
        return g_arrSceneFolder[(int)sceneType - 1];
    }

    /// <summary>
    /// The props placed by hand, from the level's layout: Scene/{folder}/{element name}, laid per
    /// pipe from records grouped by pipe.
    /// </summary>
    public virtual void LoadFileData(string filePath)
    {
        m_oSceneFileDataElemMgr = new ScenePoolMgr(GetSceneElemPath(), filePath);
    }

    /// <summary>
    /// A layout as ConvertSceneData writes it for the city and the glacier, records of element,
    /// world position, rotation and scale: all of it is laid as the level is set up.
    /// </summary>
    protected void LayFileData(string filePath)
    {
        if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
        {
            return;
        }
        TextAsset textAsset = Resources.Load(filePath) as TextAsset;
        if (textAsset == null)
        {
            Debug.Log("invalid path" + filePath);
            return;
        }
        CScenePool oPool = new CScenePool(GetSceneElemPath());
        Transform trsRoot = new GameObject(filePath).transform;
        string[] arrRecord = textAsset.text.Split('|');
        // The piece after the last '|' is no record
        for (int i = 0; i < arrRecord.Length - 1; i++)
        {
            string[] data = arrRecord[i].Split(',');
            GameObject obj = oPool.Pop(ConvertType.ToInt(data[0]));
            if (obj == null)
            {
                continue;
            }
            obj.transform.position = new Vector3(ConvertType.ToFloat(data[1]), ConvertType.ToFloat(data[2]), ConvertType.ToFloat(data[3]));
            obj.transform.eulerAngles = new Vector3(ConvertType.ToFloat(data[4]), ConvertType.ToFloat(data[5]), ConvertType.ToFloat(data[6]));
            obj.transform.localScale = new Vector3(ConvertType.ToFloat(data[7]), ConvertType.ToFloat(data[8]), ConvertType.ToFloat(data[9]));
            obj.transform.parent = trsRoot;
        }
    }

    private string[] GetSceneElemPath()
    {
        string[] strElemName = SceneMgr.GetSceneElem(m_euSceneType);
        for (int i = 0; i < strElemName.Length; i++)
        {
            strElemName[i] = string.Format("Scene/{0}/{1}", GetSceneFolder(m_euSceneType), strElemName[i]);
        }
        return strElemName;
    }

    /// <summary>
    /// Ground under the track; small phones go without.
    /// </summary>
    protected void InitGround(EuSceneType sceneType)
    {
        if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
        {
            return;
        }
        m_oGroundPool = new PipeGroundPool(sceneType);
        m_dgCreateSceneElemByFlag = CreateGround;
    }

    // Ground only where no cave is built
    private void CreateGround(int existFlag, int index, int pipeId, GameObject pipe)
    {
        if (existFlag == 0)
        {
            m_oGroundPool.CreateGround(index, pipeId, pipe.transform.position, pipe.transform.eulerAngles);
        }
    }

    public virtual void GenerateSceneElement(int pipeIndex, int pipeId, ComponentData pipeData)
    {
        m_dgGenerateSceneElement(pipeIndex, pipeId, pipeData);
    }

    protected virtual void GenerateSceneElementInLevelMode(int pipeIndex, int pipeId, ComponentData pipeData)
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
        CreateManualElem(pipeIndex);
    }

    protected virtual void GenerateSceneElementInEndlessMode(int pipeIndex, int pipeId, ComponentData pipeData)
    {
        m_oObstacleMgr.CreateObstacle(pipeIndex, pipeId, pipeData.transform);

        if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
        {
            return;
        }

        m_dgCreateSceneElemByFlag(0, pipeIndex, pipeId, pipeData.gameObject);
    }

    /// <summary>
    /// Gives back everything the pipe got: props, ground, auto-created props and obstacles.
    /// </summary>
    public virtual void RecoverSceneElement(int pipeIndex)
    {
        if (m_oSceneFileDataElemMgr != null)
        {
            m_oSceneFileDataElemMgr.RecoverElem(pipeIndex);
        }

        if (m_oGroundPool != null)
        {
            m_oGroundPool.RecoverGround(pipeIndex);
        }

        ElemInPipe elemInPipe;
        if (m_dictElemInPipe.TryGetValue(pipeIndex, out elemInPipe))
        {
            foreach (Elem elem in elemInPipe.m_listUsingGameObject)
            {
                m_oAutoCreateSceneElemPool.Push(elem.m_obj, elem.m_iobjIndex);
            }
            m_dictElemInPipe.Remove(pipeIndex);
        }

        RecoverObstacle(pipeIndex);
    }

    protected void CreateObstacle(int pipeIndex, int pipeId, Transform trsPipe)
    {
        m_oObstacleElemMgr.CreateObstacle(pipeIndex, pipeId, trsPipe);
    }

    protected void RecoverObstacle(int pipeIndex)
    {
        if (m_oObstacleMgr != null)
        {
            m_oObstacleMgr.RecoverObstacle(pipeIndex);
        }
        else
        {
            m_oObstacleElemMgr.RecoverObstacle(pipeIndex);
        }
    }

    protected void CreateCaveOrGround(int pipeIndex, int pipeId, GameObject pipe)
    {
        m_dgCreateSceneElemByFlag(GetCreateSceneElemFlagInLevelMode(pipeIndex), pipeIndex, pipeId, pipe);
    }

    // The city and the glacier lay their layout whole, with no per-pipe manager
    protected void CreateManualElem(int pipeIndex)
    {
        if (m_oSceneFileDataElemMgr != null)
        {
            m_oSceneFileDataElemMgr.CreateElem(pipeIndex);
        }
    }

    protected GameObject CreateItem(int elemIndex, Vector3 pos, Vector3 forward, ElemInPipe elemInPipe)
    {
        GameObject obj = m_oAutoCreateSceneElemPool.Pop(elemIndex);
        obj.transform.position = pos;
        obj.transform.forward = forward;
        elemInPipe.m_listUsingGameObject.Add(new Elem(elemIndex, obj));
        return obj;
    }

    public void ResetEndlessObstacleHard(int[] pipeList, int step)
    {
        m_oObstacleMgr.ResetHard(pipeList, step);
    }

    /// <summary>
    /// The level's cave flag of a pipe: 1 builds a cave (the forest darkens), 0 the ground. Endless
    /// mode and pipes beyond the data give 0.
    /// </summary>
    public int GetCreateSceneElemFlagInLevelMode(int pipeIndex)
    {
        if (m_arrCaveData == null || pipeIndex >= m_arrCaveData.Length)
        {
            return 0;
        }
        return m_arrCaveData[pipeIndex];
    }
}
