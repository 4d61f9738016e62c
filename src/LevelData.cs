using UnityEngine;

/// <summary>
/// The levels of one scene, from Data/LevelData/{scene}: one line a level,
/// "initHeight;pipe id,pipe id,...;cave flag,cave flag,..." with a flag per pipe index.
/// </summary>
public class LevelData
{
    private string[] m_arrLevel;

    public LevelData(EuSceneType sceneType)
    {
        TextAsset txtRes = Resources.Load("Data/LevelData/" + (int)sceneType) as TextAsset;
        m_arrLevel = txtRes.text.Split('\n');
    }

    public int[] GetPipeNum(int level)
    {
        return GetIntArr(level, 1);
    }

    public int GetInitHeight(int level)
    {
        return ConvertType.ToInt(m_arrLevel[level].Split(';')[0]);
    }

    public int[] GetCaveArr(int level)
    {
        return GetIntArr(level, 2);
    }

    private int[] GetIntArr(int level, int column)
    {
        string[] arrItem = m_arrLevel[level].Split(';')[column].Split(',');
        int[] arrNum = new int[arrItem.Length];
        for (int i = 0; i < arrItem.Length; i++)
        {
            arrNum[i] = ConvertType.ToInt(arrItem[i]);
        }
        return arrNum;
    }
}
