using UnityEngine;
using System.IO;
public class WriteFile {
	
	/// <summary>
	/// Writes content to fileName, creating its folder.
	/// </summary>
	public static void StoreData(string fileName, string content)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(fileName));
		File.WriteAllText(fileName, content);
	}
}
