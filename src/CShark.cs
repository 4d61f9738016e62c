/*
 * Shark pickup that spins about its up axis while visible. On any trigger contact it reports its
 * prop and deactivates itself.
 */
using UnityEngine;

public class CShark : CBaseTool
{
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_shark;
	}

	/// <summary>
	/// Turning the component on and off with visibility also stops the spin in Update while off
	/// screen.
	/// </summary>
	private void OnBecameVisible()
	{
		base.enabled = true;
	}

	private void OnBecameInvisible()
	{
		base.enabled = false;
	}

	private void Update()
	{
		base.transform.Rotate(Vector3.up, 120f * Time.deltaTime);
	}

	private void OnTriggerEnter(Collider other)
	{
		base.DealProp(this.m_euProp, other.gameObject.layer);
		base.gameObject.SetActiveRecursively(false);
	}
}
