using UnityEngine;

// Token: 0x0200001E RID: 30
public class CShark : CBaseTool
{
	// Token: 0x060000B8 RID: 184 RVA: 0x000072AC File Offset: 0x000054AC
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_shark;
	}

	// Token: 0x060000BA RID: 186 RVA: 0x000072DC File Offset: 0x000054DC
	private void OnBecameVisible()
	{
		// These replace the base visibility handlers, keeping spin updates to on-screen sharks
		// only.
		base.enabled = true;
	}

	// Token: 0x060000BB RID: 187 RVA: 0x000072E5 File Offset: 0x000054E5
	private void OnBecameInvisible()
	{
		base.enabled = false;
	}

	// Token: 0x060000BC RID: 188 RVA: 0x000072EE File Offset: 0x000054EE
	private void Update()
	{
		// Spins 120 degrees per second, one full turn every 3 seconds.
		base.transform.Rotate(Vector3.up, 120f * Time.deltaTime);
	}

	// Token: 0x060000BD RID: 189 RVA: 0x00007306 File Offset: 0x00005506
	private void OnTriggerEnter(Collider other)
	{
		// The item is hidden on any trigger contact, even when the layer does not grant the
		// effect.
		base.DealProp(this.m_euProp, other.gameObject.layer);
		base.gameObject.SetActiveRecursively(false);
	}
}
