/*
 * On load, strips a resource-path prefix from the object's name and reads the scene type before
 * '_'. It then writes that hierarchy's exported scene text to a file named after the object.
 */
using UnityEngine;

public class SaveSceneData : MonoBehaviour {
	
	void Awake () {
		string str = gameObject.transform.name;
		string preStr = "Data/SceneData/";
		if(str.StartsWith(preStr))
			gameObject.transform.name = str.Substring(preStr.Length);

		string[] list = gameObject.transform.name.Split('_');
		EuSceneType current = (EuSceneType) ConvertType.ToInt(list[0]);
		
		ConvertSceneData data = new ConvertSceneData(SceneMgr.GetSceneElem(current));
		WriteFile.StoreData(data.GetFilePath(gameObject.transform.name), data.GetData(gameObject.transform));
	}
}
