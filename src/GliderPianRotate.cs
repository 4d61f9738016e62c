using System;
using UnityEngine;

// Token: 0x02000033 RID: 51
public class GliderPianRotate : MonoBehaviour
{
	// Token: 0x060000DF RID: 223 RVA: 0x0000778C File Offset: 0x0000598C
	private void Awake()
	{
		this.vtFromScale = base.transform.localScale;
		// Pulses between the authored scale and twice that size.
		this.vtToScale = this.vtFromScale * 2f;
		this.bToForward = true;
		if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
		{
			// On small phones the glow is removed entirely; Destroy takes effect at frame end, so
			// the fields above are still set.
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	// Token: 0x060000E1 RID: 225 RVA: 0x000077F0 File Offset: 0x000059F0
	private void Update()
	{
		if (this.bToForward)
		{
			// fPercent bounces between 0 and 1 at one unit per second, giving a two-second pulse
			// cycle.
			this.fPercent += Time.deltaTime;
			if (this.fPercent >= 1f)
			{
				this.fPercent = 1f;
				this.bToForward = false;
			}
		}
		else
		{
			this.fPercent -= Time.deltaTime;
			if (this.fPercent <= 0f)
			{
				this.fPercent = 0f;
				this.bToForward = true;
			}
		}
		// Linear blend: at fPercent 0.5 a scale of 1 becomes 1.5.
		base.transform.localScale = this.vtFromScale * (1f - this.fPercent) + this.vtToScale * this.fPercent;
	}

	// Token: 0x0400011A RID: 282
	private Vector3 vtFromScale;

	// Token: 0x0400011B RID: 283
	private Vector3 vtToScale;

	// Token: 0x0400011C RID: 284
	private float fPercent;

	// Token: 0x0400011D RID: 285
	private bool bToForward;
}
