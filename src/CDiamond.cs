using UnityEngine;

// Token: 0x0200000E RID: 14
public class CDiamond : CBaseTool
{
	// Token: 0x06000074 RID: 116 RVA: 0x000069C2 File Offset: 0x00004BC2
	private void Awake()
	{
		this.m_euProp = EuProp.eu_prop_diamond;
	}


	// Token: 0x06000077 RID: 119 RVA: 0x00006A0D File Offset: 0x00004C0D
	private void OnTriggerEnter(Collider other)
	{
		// Diamonds bypass DealProp and count directly on the player when layer 14 touches them.
		if (other.gameObject.layer == 14)
		{
			Player.GetInstance().m_iDiamondsCount++;
			GameMgr.Instance.PlayAudio(EuAudioType.eu_pick_diamonds);
			// Deactivates only this object; children keep their own active flags.
			base.gameObject.active = false;
		}
	}
}
