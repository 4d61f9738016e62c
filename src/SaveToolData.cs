/*
 * On load, exports this object's children by tool material name and saves them to a file.
 */
using UnityEngine;

public class SaveToolData : MonoBehaviour {
	
	void Awake () {
		
		ConvertToolData data = new ConvertToolData(CommonData.arrToolMaterial);
		
		WriteFile.StoreData(data.GetFilePath(gameObject.transform.name), data.GetData(gameObject.transform));
	}
}
