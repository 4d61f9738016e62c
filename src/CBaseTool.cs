/*
 * Base for pickups placed on the pipe. On enable, each pickup aligns itself to the pipe surface
 * below it. Subclasses route their trigger contacts through DealProp, which hands the prop to the
 * player's tool manager only when the contact is on layer 14. DisappearByShieldProp sends the
 * pickup along an eased flight and then hides it.
 */
using System;
using UnityEngine;

public class CBaseTool : MonoBehaviour
{
	protected void DealProp(EuProp prop, int layer)
	{
		// Only contacts on layer 14 reach the tool manager; all other layers are ignored.
		if (layer == 14)
		{
			Player.GetInstance().m_oToolMgr.DealActive(prop, this);	
		}
	}



	protected void OnEnable()
	{
		RaycastHit raycastHit;
		// Casts 20 units straight down from one unit above the pickup, against pipe bodies only.
		// The hit normal becomes the pickup's up, and the negated pipe direction becomes its
		// forward.
		if (Physics.Raycast(base.transform.position + Vector3.up, -Vector3.up, out raycastHit, 20f, CommonData.layerMaskPipeBody))
		{
			base.transform.up = raycastHit.normal;
			ComponentData data = raycastHit.transform.GetComponent<ComponentData>();
			Vector3 vtRight;
			base.transform.forward = -data.GetCurDirect(raycastHit.point, out vtRight);
		}
	}

	public void DisappearByShieldProp()
	{
		this.bFly = true;
		Transform trsPlayer = Player.GetInstance().transform;
		// Range(1, 11) gives 1 to 10, so an odd roll sends the pickup to the player's right (+1)
		// and an even roll to the left (-1).
		int iSide = ((UnityEngine.Random.Range(1, 11) % 2 != 1) ? -1 : 1);
		this.EndPos = base.transform.position + (trsPlayer.rigidbody.velocity.normalized * 10f + iSide * trsPlayer.right * 3f);
		this.EndPos.y = this.EndPos.y + 4f;
		Vector3 rotate = base.transform.eulerAngles;
        rotate.x += 180;
        base.transform.eulerAngles = rotate;
		// EndPos first sits 4 units up, and Decrease lowers it by 8 at 0.3 s, so the flight arcs
		// down before the pickup is hidden at 0.6 s.
		base.Invoke("Decrease", 0.3f);
		base.Invoke("InactiveMyself", 0.6f);
	}

	private void Decrease()
	{
		this.EndPos.y = this.EndPos.y - 8f;
	}

	public void InactiveMyself()
	{
		base.gameObject.SetActiveRecursively(false);
		this.bFly = false;
	}


	public void Update()
	{
		this.CollideFly();
	}

	private void CollideFly()
	{
		if (!this.bFly)
		{
			return;
		}
		// Each frame covers 6 × deltaTime of the remaining gap, so the pickup eases toward EndPos.
		base.transform.position = Vector3.Lerp(base.transform.position, this.EndPos, 6f * Time.deltaTime);
	}

	private void OnBecameVisible()
	{
		base.enabled = true;
	}

	private void OnBecameInvisible()
	{
		base.enabled = false;
	}

	public EuProp m_euProp;



	protected bool bFly;

	private Vector3 EndPos;
}
