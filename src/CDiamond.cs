/*
 * Diamond pickup: a touch on layer 14 adds one to the player's diamond count, plays the pickup
 * sound and deactivates the diamond.
 */
using UnityEngine;

public class CDiamond : CBaseTool
{
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_diamond;
	}


	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 14)
		{
			Player.GetInstance().m_iDiamondsCount++;
			GameMgr.Instance.PlayAudio(EuAudioType.eu_pick_diamonds);
			base.gameObject.active = false;
		}
	}
}
