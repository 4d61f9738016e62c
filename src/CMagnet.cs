using UnityEngine;

// Token: 0x02000017 RID: 23
public class CMagnet : CBaseTool
{
	// Token: 0x060000A0 RID: 160 RVA: 0x00006FE3 File Offset: 0x000051E3
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_magnet;
	}


	// Token: 0x060000A3 RID: 163 RVA: 0x00006FFE File Offset: 0x000051FE
	private void OnTriggerEnter(Collider other)
	{
		// The item is hidden on any trigger contact, even when the layer does not grant the
		// effect.
		base.DealProp(this.m_euProp, other.gameObject.layer);
		base.gameObject.SetActiveRecursively(false);
	}
}
