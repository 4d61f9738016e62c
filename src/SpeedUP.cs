/*
 * Speed-up pickup that reports its prop through DealProp and stays active after the contact.
 */
using UnityEngine;

public class SpeedUP : CBaseTool
{
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_speedup;
	}

	private void OnTriggerEnter(Collider other)
	{
		base.DealProp(this.m_euProp, other.gameObject.layer);
	}
}
