using UnityEngine;
public class WriteFile {
	
	/// <summary>
	/// Body is empty, so nothing gets written to disk.
	/// </summary>
	public static void StoreData(string fileName, string content)
	{
	}
}
