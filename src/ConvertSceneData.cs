/*
 * Serializes level layouts into pipe-separated records of position, rotation and scale, each value
 * rounded by FormatFloat. GetData reads the number before the first '_' in the root's name and
 * picks a layout. Ids 1 and any value other than 2 or 3 use a flat one-level walk. Ids 2 and 3 use
 * a two-level walk in which each group's name supplies a type number. GetObstacleData does the
 * two-level walk but skips marker objects and reads the group type from the part of its name
 * before '_'. The path helpers build file names under the scene data folder.
 */
using UnityEngine;

public class ConvertSceneData : ConvertData{
	/// <summary>
	/// 用于设置关卡的预制表ID
	/// </summary>
	/// <param name='elemSet'>
	/// Elem set.
	/// </param>
	public ConvertSceneData(string[] elemSet) : base(elemSet)
	{
	}

	public override string GetData(Transform parent)
	{
		string str = "";
		string[] names = parent.name.Split ('_');
		// Example: a root named "2_05" gives id 2, so the forest layout is used. Any id other than
		// 1, 2 or 3 falls to the glacier layout, which is the city one.
		int id = ConvertType.ToInt(names[0]);
		switch (id) {
			case 1:
				str = GetCitySceneData(parent);
				break;
			case 2:
				str = GetForestSceneData(parent);
				break;
			case 3:
				str = GetEgyptSceneData(parent);
				break;
			default:
				str = GetGlacierSceneData(parent);
				break;
		}
		return str;
	}

	protected string GetForestSceneData(Transform parent)
	{
		int index;
		string temp;
		string str = string.Empty;
		
		int type = 0;
		// Each direct child is a group whose whole name must parse as its type number. Each of
		// that group's children becomes one record with that type and its element index.
		foreach(Transform tran in parent.GetComponentInChildren<Transform>())
		{
			type = ConvertType.ToInt(tran.name);
			foreach(Transform objTran in tran.GetComponentInChildren<Transform>())
			{
				index = GetIndexFromName(objTran.name);
				// Children whose name is not among the element names are left out rather than
				// written with -1.
				if(index == -1)
					continue;
				
				// Eleven fields per record: type, element index, world position, Euler angles and
				// local scale, ended by '|'.
				temp = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}, {10}|", type, index,
					ConvertData.FormatFloat(objTran.position.x), ConvertData.FormatFloat(objTran.position.y), ConvertData.FormatFloat(objTran.position.z),
					ConvertData.FormatFloat(objTran.eulerAngles.x), ConvertData.FormatFloat(objTran.eulerAngles.y), ConvertData.FormatFloat(objTran.eulerAngles.z),
					ConvertData.FormatFloat(objTran.localScale.x), ConvertData.FormatFloat(objTran.localScale.y), ConvertData.FormatFloat(objTran.localScale.z));
				str+=temp;
			}
		}
		return str;
	}

	private string GetEgyptSceneData(Transform parent)
	{
		return GetForestSceneData (parent);
	}

	private string GetGlacierSceneData(Transform parent)
	{
		return GetCitySceneData (parent);
	}
	
	private string GetCitySceneData(Transform parent)
	{
		int type;
		string temp;
		string str = string.Empty;

		foreach(Transform tran in parent.GetComponentInChildren<Transform>())
		{
			// In the flat layout the element index itself is the record's type, giving ten fields
			// per record.
			type = GetIndexFromName(tran.name);
			if(type == -1)
				continue;

			temp = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}|", type,
				ConvertData.FormatFloat(tran.position.x), ConvertData.FormatFloat(tran.position.y), ConvertData.FormatFloat(tran.position.z),
				ConvertData.FormatFloat(tran.eulerAngles.x), ConvertData.FormatFloat(tran.eulerAngles.y), ConvertData.FormatFloat(tran.eulerAngles.z),
				ConvertData.FormatFloat(tran.localScale.x), ConvertData.FormatFloat(tran.localScale.y), ConvertData.FormatFloat(tran.localScale.z));
			str+=temp;
		}
		return str;
	}
	
	public string GetObstacleData(Transform parent)
	{
		int index;
		string temp;
		string str = string.Empty;
		
		int type = 0;
		foreach(Transform tran in parent.GetComponentInChildren<Transform>())
		{
			// The end line, end pool and start platform children are not obstacle groups, so they
			// are skipped.
			switch(tran.name) {
				case CommonData.END_LINE_NAME:
				case "EndPool(Clone)":
				case "StartPlatform":
					continue;
			}
			string[] list = tran.name.Split('_');
			type = ConvertType.ToInt(list[0]);
			foreach(Transform objTran in tran.GetComponentInChildren<Transform>())
			{
				index = GetIndexFromName(objTran.name);
				if(index == -1)
					continue;
				
				temp = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}, {10}|", type, index,
					ConvertData.FormatFloat(objTran.position.x), ConvertData.FormatFloat(objTran.position.y), ConvertData.FormatFloat(objTran.position.z),
					ConvertData.FormatFloat(objTran.eulerAngles.x), ConvertData.FormatFloat(objTran.eulerAngles.y), ConvertData.FormatFloat(objTran.eulerAngles.z),
					ConvertData.FormatFloat(objTran.localScale.x), ConvertData.FormatFloat(objTran.localScale.y), ConvertData.FormatFloat(objTran.localScale.z));
				str+=temp;
			}
		}
		return str;
	}
	
	/// <summary>
	/// 获取转换后的文件路径
	/// </summary>
	/// <returns>
	/// The file path.
	/// </returns>
	/// <param name='fileName'>
	/// File name.
	/// </param>
	public override string GetFilePath(string fileName)
	{
		string path = string.Format("./Assets/Resources/Data/SceneData/{0}.txt", fileName);
		return path;
	}
	
	public string GetObstacleFilePath(string name)
	{
		string path = string.Format("./Assets/Resources/Data/SceneData/Obstacle{0}.txt", name);
		return path;
	}
}
