/*
 * Loads the endless-mode reward table once, at construction, from the Data/EndlessRewardData text
 * resource. It parses each row into a RewardData and answers read-only lookups by row index.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessModeData
{
	
	private List<RewardData> m_listData;
	private int m_iItemCount;
	
	public EndlessModeData()
	{
		Init();
	}
	
	public int ItemCount
	{
		get
		{
			return m_iItemCount;
		}
	}
	
	private void Init()
	{
		// 读取数据
		m_listData = new List<RewardData>();
		
		TextAsset txtAssetData = Resources.Load("Data/EndlessRewardData") as TextAsset;
		string strData = txtAssetData.text;
		txtAssetData = null;
		
		string[] strDatas = strData.Split('\n');
		// The last newline-separated segment is never parsed. A file of three rows that ends with
		// a newline splits into four segments and gives a count of 3.
		m_iItemCount = strDatas.Length - 1;
		
		for(int i = 0; i < m_iItemCount; i++)
		{
			// Column 0 is skipped; columns 1, 2 and 3 hold the condition, count and type, in that
			// order.
			string[] strTemp = strDatas[i].Split(',');
			
			RewardData item = new RewardData();
			item.m_iRewardCondition = ConvertType.ToInt(strTemp[1]);
			item.m_iRewardCount = ConvertType.ToInt(strTemp[2]);
			item.m_euRewardType = (EuRewardType)ConvertType.ToInt(strTemp[3]);

			m_listData.Add(item);
		}
	}
	
	public EuRewardType GetRewardType(int index)
	{
		return m_listData[index].m_euRewardType;
	}
	
	public int GetRewardCount(int index)
	{
		return m_listData[index].m_iRewardCount;
	}

	public int GetRewardCondition(int index)
	{
		return m_listData[index].m_iRewardCondition;
	}

}

public class RewardData
{
	
	public EuRewardType m_euRewardType;
	public int m_iRewardCount;
	public int m_iRewardCondition;
	
	public RewardData()
	{
	}
}
