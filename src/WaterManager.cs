/*
 * Lazily created singleton that also exposes the prefab path prefix for custom water.
 */
using UnityEngine;

public class WaterManager
{
	/// <summary>
	/// The constructor is private, so the only instance comes through Instance.
	/// </summary>
	private WaterManager()
	{
	}

	public static WaterManager Instance
	{
		get
		{
			if (WaterManager.instance == null)
			{
				WaterManager.instance = new WaterManager();
			}
			return WaterManager.instance;
		}
	}

	public void InitCurrentPlace()
	{
	}

	public static string Path_Prefix = "CustomWater/Prefabs/";

	private static WaterManager instance;
}
