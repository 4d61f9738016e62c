using UnityEngine;

// Token: 0x0200001B RID: 27
public class CReverse : CBaseTool
{
	// Token: 0x060000AF RID: 175 RVA: 0x000071AC File Offset: 0x000053AC
	private void Start()
	{
		// Set in Start, so m_euProp is unset for anything reading it before the first frame.
		this.m_euProp = EuProp.eu_prop_reverse;
	}

	// Token: 0x060000B1 RID: 177 RVA: 0x000071BA File Offset: 0x000053BA
	private void OnTriggerEnter(Collider other)
	{
		// The item stays active after pickup; nothing here hides it.
		base.DealProp(this.m_euProp, other.gameObject.layer);
	}
}
