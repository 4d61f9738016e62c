using UnityEngine;

// Token: 0x02000016 RID: 22
public class CGlider : CBaseTool
{
	// Token: 0x0600009C RID: 156 RVA: 0x00006F8F File Offset: 0x0000518F
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_auto_fly;
	}


	// Token: 0x0600009F RID: 159 RVA: 0x00006FC4 File Offset: 0x000051C4
	private void OnTriggerEnter(Collider other)
	{
		// The item is hidden on any trigger contact, even when the layer does not grant the
		// effect.
		base.DealProp(this.m_euProp, other.gameObject.layer);
		base.gameObject.SetActiveRecursively(false);
	}
}
