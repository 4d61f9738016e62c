/*
 * Glider pickup that reports the auto-fly prop through DealProp, then deactivates itself on any
 * trigger contact.
 */
using UnityEngine;

public class CGlider : CBaseTool
{
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_auto_fly;
	}


	private void OnTriggerEnter(Collider other)
	{
		base.DealProp(this.m_euProp, other.gameObject.layer);
		base.gameObject.SetActiveRecursively(false);
	}
}
