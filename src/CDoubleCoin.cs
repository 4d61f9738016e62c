using UnityEngine;

// Token: 0x02000014 RID: 20
public class CDoubleCoin : CBaseTool
{
	// Token: 0x06000092 RID: 146 RVA: 0x00006D0E File Offset: 0x00004F0E
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_doublecoin;
	}

	// Token: 0x06000095 RID: 149 RVA: 0x00006D2B File Offset: 0x00004F2B
	private void OnTriggerEnter(Collider other)
	{
		// The item is hidden on any trigger contact, even when the layer does not grant the
		// effect.
		base.DealProp(this.m_euProp, other.gameObject.layer);
		base.gameObject.SetActiveRecursively(false);
	}
}
