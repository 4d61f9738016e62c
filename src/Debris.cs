/*
 * Debris pickup that spins each frame and, when a layer-14 collider touches it, updates the debris
 * UI, plays the debris sound and deactivates itself.
 */
using UnityEngine;

public class Debris : CBaseTool
{

	// Use this for initialization
	protected void Awake()
	{
		m_euProp = EuProp.eu_prop_debris;
	}
	
	protected void OnEnable()
	{
		
	}
	
	// Update is called once per frame
	protected void Update()
	{
	    base.Update();
		
		transform.Rotate(Vector3.up, 160f * Time.deltaTime);
	}
	
	protected void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 14)
		{
			GameControlUI.Instance.UpdateDebris();
			GameMgr.Instance.PlayAudio(EuAudioType.eu_pick_debris);
			gameObject.SetActiveRecursively(false);
		}
	}
}
