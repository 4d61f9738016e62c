using UnityEngine;

/// <summary>
/// Writes tool records whose material index comes from the renderer, not the name.
/// </summary>
public class ConvertToolData : ConvertData {
	/// <summary>
	/// 用于设置关卡的预制表ID
	/// </summary>
	/// <param name='elemSet'>
	/// Elem set.
	/// </param>
	public ConvertToolData(string[] elemSet) : base(elemSet)
	{
	}
	
	public override string GetData(Transform parent)
	{
		int index;
		string temp;
		string str = string.Empty;
		
		foreach(Transform tran in parent.GetComponentInChildren<Transform>())
		{
			// Child names need at least four '_' parts: current, render index, then two fields
			// copied verbatim.
			string[] list = tran.name.Split('_');
			int current = ConvertType.ToInt(list[0]);
			int renderIndex = ConvertType.ToInt(list[1]);
			index = GetIndexFromName(tran.gameObject.renderer.sharedMaterial.name);
			// The material lookup always wins over the render index in the name.
			if(renderIndex != index) {
					renderIndex = index;
			}
			// Children whose material is not in the set are skipped.
			if (renderIndex == -1)
				continue;
			
			temp = string.Format("{0},{1},{2},{3}|", current, renderIndex, list[2], list[3]);
			str += temp;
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
		return string.Format("./Assets/Resources/Data/ToolData/{0}.txt", fileName);
	}
}
