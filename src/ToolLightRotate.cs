/*
 * Animates a glow that always faces the main camera while rolling slowly about its view axis. Its
 * scale pulses between the starting size and three times that size, one second each way. On the
 * small-phone configuration the object destroys itself in Awake.
 */
using System;
using UnityEngine;

public class ToolLightRotate : MonoBehaviour
{
	private void Awake()
	{
		this.vtFromScale = base.transform.localScale;
		// With a target of three times the start, fPercent 0.5 gives twice the starting scale.
		this.vtToScale = this.vtFromScale * 3f;
		this.bToForward = true;
		if (CGameDataMgr.g_euPhoneConfig == EuPhoneConfiguration.eu_config_smallphone)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
		// The roll is kept by the facing below, which turns the glow toward the main camera about
		// the rolled up.
		base.transform.RotateAroundLocal(Vector3.forward, Time.deltaTime);
		base.transform.rotation = Quaternion.LookRotation((Camera.mainCamera.transform.position - base.transform.position).normalized, base.transform.up);
		// fPercent ping-pongs within 0 to 1 and is clamped at each end before the direction flips.
		if (this.bToForward)
		{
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
		base.transform.localScale = this.vtFromScale * (1f - this.fPercent) + this.vtToScale * this.fPercent;
	}

	private Vector3 vtFromScale;

	private Vector3 vtToScale;

	private float fPercent;

	private bool bToForward;
}
