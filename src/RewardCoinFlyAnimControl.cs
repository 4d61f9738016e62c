/*
 * Hides every coin on Start; either PlayCoinFlyAnim overload then sends coin i from m_arrFrom[i]
 * to the one shared target.
 */
using UnityEngine;

public class RewardCoinFlyAnimControl : MonoBehaviour {
	
	public CoinAnim[] m_arrCoinAnim;

	public Transform[] m_arrFrom;
	public Transform m_trsTo;
	
	// Use this for initialization
	void Start () {
		for (int i = 0; i < m_arrCoinAnim.Length; i ++) {
			m_arrCoinAnim[i].gameObject.active = false;
		}
	}
	
	public void PlayCoinFlyAnim(){
		for (int i = 0; i < m_arrCoinAnim.Length; i ++) {
			// m_arrFrom needs at least as many entries as m_arrCoinAnim, or indexing fails here.
			m_arrCoinAnim[i].Init(m_arrFrom[i].position, m_trsTo.position);
			m_arrCoinAnim[i].PlayAnim();
		}
	}

	public void PlayCoinFlyAnim(float duration){
		for (int i = 0; i < m_arrCoinAnim.Length; i ++) {
			m_arrCoinAnim[i].Init(m_arrFrom[i].position, m_trsTo.position);
			// The second argument grows by 0.1 per coin, so index 2 passes 0.2.
			m_arrCoinAnim[i].PlayAnim(duration, i * 0.1f);
		}
	}
}
