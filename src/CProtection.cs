using UnityEngine;

// Token: 0x02000019 RID: 25
public class CProtection : CBaseTool
{
	// Token: 0x060000A7 RID: 167 RVA: 0x000070FE File Offset: 0x000052FE
	private void Start()
	{
		// Set in Start, so m_euProp is unset for anything reading it before the first frame.
		this.m_euProp = EuProp.eu_prop_shield;
	}

	// Token: 0x060000A9 RID: 169 RVA: 0x0000710C File Offset: 0x0000530C
	private void OnTriggerEnter(Collider other)
	{
		// The item stays active after pickup; nothing here hides it.
		base.DealProp(this.m_euProp, other.gameObject.layer);
	}
}
