/*
 * Loads the endless-mode obstacle table from a Resources text asset and draws random obstacles
 * from it. Each non-empty line becomes a PipeObstacleData holding nine column lists of DataItem.
 * GetObstacle picks the pipe, lets PipeObstacleData map scene and difficulty to a column, then
 * draws one item at random. It returns null for an empty line, an empty or entry-less cell, or
 * eu_none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EndlessObstacleDada
{

    /// <summary>
    /// 所有管道的数据
    /// </summary>
    private List<PipeObstacleData> m_listData;

    public EndlessObstacleDada()
    {
        m_listData = new List<PipeObstacleData>();

        Init();

    }

    private void Init()
    {
        TextAsset textAsset = Resources.Load("Data/EndlessObstacleData") as TextAsset;
        string dataStr = textAsset.text;
        textAsset = null;
        string[] strs = dataStr.Split('\n');

        // One line is read for each pipe part name but the last, so the file needs at least that
        // many lines. An empty line still adds a PipeObstacleData, which keeps list position equal
        // to pipe id minus one.
        for (int i = 0, length = CommonData.arrPipePartName.Length - 1; i < length; i++)
        {
            PipeObstacleData pipeData = new PipeObstacleData();
			if(!strs[i].Equals(string.Empty))
			{
				string[] step = strs[i].Split(',');
				// Column 0 is skipped. Columns 1 to 2 go to city, 3 to 4 to forest, 5 to 6 to
				// desert and 7 to 9 to glacier, added in order so that list index is column minus
				// one.
				for (int j = 1; j <= 9; j++)
				{
					int sceneId = (int)EuSceneType.eu_scene_city;
					if (j <= 2)
					{
						sceneId = (int)EuSceneType.eu_scene_city;
					}
					else if (j >= 3 && j <= 4)
					{
						sceneId = (int)EuSceneType.eu_scene_forest;
					}
					else if (j >= 5 && j <= 6)
					{
						sceneId = (int)EuSceneType.eu_scene_desert;
					}
					else
					{
						sceneId = (int)EuSceneType.eu_scene_glacier_jokul;
					}

					List<DataItem> listData = GetStepData(sceneId, step[j]);
					pipeData.Add(listData);
				}
			}

            m_listData.Add(pipeData);
        }
    }

    /// <summary>
    /// Each entry must end with a semicolon, because the last split piece is dropped: "1_2;3_4;"
    /// gives two items, but "1_2;3_4" gives only 1_2. An empty cell gives null rather than an empty
    /// list.
    /// </summary>
    private List<DataItem> GetStepData(int sceneId, string data)
    {
		if (data == string.Empty) {
			return null;
		}

		List<DataItem> list = new List<DataItem>();

        string[] str = data.Split(';');

        for (int i = 0, length = str.Length - 1; i < length; i++)
        {
            DataItem item = new DataItem(sceneId, str[i]);
            list.Add(item);
        }
        return list;
    }

    public DataItem GetObstacle(int pipeId, EuSceneType euSceneType, EuEndlessHard euHard)
    {
        // pipeId is 1-based, so pipe 1 reads the first line.
        PipeObstacleData pipeData = m_listData[pipeId - 1];

        List<DataItem> itemList = pipeData.GetListItem(euSceneType, euHard);
		
		if (itemList == null) {
			return null;
		}

		if (itemList.Count < 1) {
			return null;
		}

        int index = UnityEngine.Random.Range(0, itemList.Count);

        return itemList[index];
    }

}

public class PipeObstacleData
{

    private List<List<DataItem>> m_listData;

    public PipeObstacleData()
    {
        m_listData = new List<List<DataItem>>();

    }
    /// <summary>
    /// 注意传参顺序
    /// </summary>
    /// <param name="list"></param>
    public void Add(List<DataItem> list)
    {
        m_listData.Add(list);
    }

    /// <summary>
    /// Maps scene and difficulty to a column index, taking the higher value for eu_hard: city 0 or
    /// 1, forest 2 or 3, desert 4 or 5, glacier 7 or 8. Any other scene type keeps 0. For example,
    /// forest with eu_hard returns index 3, which is file column 4.
    /// </summary>
    public List<DataItem> GetListItem(EuSceneType sceneType, EuEndlessHard euHard)
    {
		if (euHard == EuEndlessHard.eu_none) {
			return null;
		}

        int type = 0;

        switch (sceneType)
        {
            case (EuSceneType.eu_scene_city):
                if (euHard == EuEndlessHard.eu_hard) {
					type = 1;
				}
				else {
					type = 0;
				}

                break;
            case (EuSceneType.eu_scene_forest):
                if (euHard == EuEndlessHard.eu_hard) {
					type = 3;
				}
				else {
					type = 2;
				}

				break;
            case (EuSceneType.eu_scene_desert):
                if (euHard == EuEndlessHard.eu_hard) {
					type = 5;
				}
				else {
					type = 4;
				}

				break;
            case (EuSceneType.eu_scene_glacier_jokul):
                if (euHard == EuEndlessHard.eu_hard) {
					type = 8;
				}
				else {
					type = 7;
				}

				break;
        }

		// An empty pipe line added no lists, so it has no obstacle.
		return m_listData.Count == 0 ? null : m_listData[type];
    }
    
}

public class DataItem
{
    /// <summary>
    /// 存放的场景类型
    /// </summary>
    public int m_iSceneNum;

    public int m_iLevelNum;

    public int m_iIndex;

    /// <summary>
    /// Parses "level_index", so "3_5" sets level 3 and index 5. Empty text returns early and leaves
    /// all three fields at zero.
    /// </summary>
    public DataItem(int sceneId, string data)
    {
		if (data == string.Empty) {
			return;
		}

        string[] strs = data.Split('_');

        m_iLevelNum = ConvertType.ToInt(strs[0]);
        m_iIndex = ConvertType.ToInt(strs[1]);


        m_iSceneNum = sceneId;


    }

    public override string ToString()
    {
        return string.Format("_{0}_{1}_{2}", m_iSceneNum, m_iLevelNum, m_iIndex);
    }
}
