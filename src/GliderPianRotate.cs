/*
 * Pulses the object's scale between its starting size and twice that size, taking one second each
 * way. On the small-phone configuration the object is destroyed in Awake.
 */
using System;
using UnityEngine;

public class GliderPianRotate : MonoBehaviour
{
	private void Awake()
	{
		this.vtFromScale = base.transform.localScale;
		this.vtToScale = this.vtFromScale * 2f;
		this.bToForward = true;
		if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
		if (this.bToForward)
		{
			// fPercent ping-pongs within 0 to 1. Clamping it at each end and flipping direction
			// keeps the blend from overshooting.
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
		// Linear blend between the two scales. For example, at fPercent 0.5 the scale is 1.5 times
		// the start.
		base.transform.localScale = this.vtFromScale * (1f - this.fPercent) + this.vtToScale * this.fPercent;
	}

	private Vector3 vtFromScale;

	private Vector3 vtToScale;

	private float fPercent;

	private bool bToForward;
}
