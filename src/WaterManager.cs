using UnityEngine;

// Token: 0x02000050 RID: 80
public class WaterManager
{
	// Token: 0x06000152 RID: 338 RVA: 0x000096FB File Offset: 0x000078FB
	private WaterManager()
	{
	}

	// Token: 0x1700001B RID: 27
	// (get) Token: 0x06000156 RID: 342 RVA: 0x00009714 File Offset: 0x00007914
	public static WaterManager Instance
	{
		get
		{
			// Created lazily on first access; there is no locking, so this is meant for the main
			// thread only.
			if (WaterManager.instance == null)
			{
				WaterManager.instance = new WaterManager();
			}
			return WaterManager.instance;
		}
	}

	// Token: 0x06000158 RID: 344 RVA: 0x0000983D File Offset: 0x00007A3D
	public void InitCurrentPlace()
	{
	}

	// Token: 0x0400016A RID: 362
	public static string Path_Prefix = "CustomWater/Prefabs/";

	// Token: 0x0400016B RID: 363
	private static WaterManager instance;
}
