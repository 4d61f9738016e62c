/*
 * When a collider on layer 14 enters, asks the parent's RandomQTESlidePath to play the pumice
 * animation in the desert scene, or to move the stones one second later elsewhere. Without that
 * parent component, nothing happens.
 */
using UnityEngine;

/// <summary>
/// 控制雪山碎藕移动
/// </summary>
public class IceFallTrigger : MonoBehaviour {
	private RandomQTESlidePath m_oQTEStoneMgr;
	void Start()
	{
		m_oQTEStoneMgr = transform.parent.GetComponent<RandomQTESlidePath>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(m_oQTEStoneMgr != null && other.gameObject.layer == 14)
		{
			if (GameMgr.g_euSceneType == EuSceneType.eu_scene_desert) {
				TriggerPumiceAnim();
			}
			else {
				Invoke("DelayTriggerStoneUpDown", 1.0f);
			}
		}
	}
	
	private void DelayTriggerStoneUpDown()
	{
		m_oQTEStoneMgr.TriggerStoneMove();
	}
	
	private void TriggerPumiceAnim()
	{
		m_oQTEStoneMgr.TriggerPumiceAnim();
	}
}
