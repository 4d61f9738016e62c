using UnityEngine;

// Token: 0x02000056 RID: 86
public class SpeedUP : CBaseTool
{
	// Token: 0x06000172 RID: 370 RVA: 0x00009DC2 File Offset: 0x00007FC2
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_speedup;
	}

	// Token: 0x06000174 RID: 372 RVA: 0x00009DD4 File Offset: 0x00007FD4
	private void OnTriggerEnter(Collider other)
	{
		// The item stays active after pickup; nothing here hides it.
		base.DealProp(this.m_euProp, other.gameObject.layer);
	}
}
