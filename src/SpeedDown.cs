using UnityEngine;

// Token: 0x02000055 RID: 85
public class SpeedDown : CBaseTool
{
	// Token: 0x0600016E RID: 366 RVA: 0x00009D94 File Offset: 0x00007F94
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_speeddown;
	}

	// Token: 0x06000170 RID: 368 RVA: 0x00009DA6 File Offset: 0x00007FA6
	private void OnTriggerEnter(Collider other)
	{
		// The item stays active after pickup; nothing here hides it.
		base.DealProp(this.m_euProp, other.gameObject.layer);
	}
}
