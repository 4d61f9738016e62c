using UnityEngine;

/// <summary>
/// Reverse pickup that reports its prop through DealProp and stays active after the contact.
/// </summary>
public class CReverse : CBaseTool
{
	private void Start()
	{
		this.m_euProp = EuProp.eu_prop_reverse;
	}

	private void OnTriggerEnter(Collider other)
	{
		base.DealProp(this.m_euProp, other.gameObject.layer);
	}
}
