/*
 * Flies the player along a chain of quadratic Bezier hops through up to five way points read from
 * a level object's children. QTEBegin turns physics off and starts the first hop from the current
 * position. UpdateQTE advances the curve each frame and, at the end of a hop, MovePointIndex
 * builds the next one. During hops to keys 0 to 3 the game slows to a fifth of normal speed and
 * shows a click prompt; DealQTEClick closes the prompt, either from a click through QTEOperate or
 * from a timeout. When no next key exists, physics is restored and an impulse launches the player
 * out.
 */
using UnityEngine;
using System.Collections.Generic;
public class NewJumpQTE : CQTE {
	
	/// <summary>
	/// Way-point positions keyed 0 to 4 by InitPosSet; hops visit consecutive keys and stop at the
	/// first missing one.
	/// </summary>
	public Dictionary<int , Vector3> m_oDictQTEPosSet;
	/// <summary>
	/// Leaves animations keyed 0 to 3; during a hop toward key n, entry n plays once the curve
	/// passes 0.85.
	/// </summary>
	public Dictionary<int , LeavesAnim> m_oDictLeavesAnim; 

	private Bezier m_oBezier;

	private int m_iCurPointIndex;

	/// <summary>
	/// Curve parameter of the current hop, clamped to 1 and advanced by ratio times the scaled
	/// Time.deltaTime. At ratio 1 a hop takes one scaled second; at 0.65 it takes about 1.54.
	/// </summary>
	private float m_fBezierTime;
	private float m_fBezierTimeRatio;

	private bool m_bToPoint ; 


	private bool m_bPlayEndFlyAnim = false;

	private float m_fPlayEndFlyAnimTime ;

	private bool m_bPlayLeavesAnim = false;
	
	
	private bool m_bTriggerInterrupt = false;//是否触发中断
	/// <summary>
	/// Curve time after which the armed interrupt fires. Under the 0.2 time scale a hop at ratio
	/// 0.65 advances 0.13 per real second, so the 0.45 to 0.55 click window stays open for about
	/// 0.77 real seconds.
	/// </summary>
	private float m_fQTEInterruptTime =0.4f;
	//计算还原的时间。
	private float m_fRecoveryInterruptTime ;
	//是否激活回复过程。
	private bool m_bActiveRecoveryInterrupt = false;

	/// <summary>
	/// Position of the child named Point7, returned by GetNewPos.
	/// </summary>
	private Vector3 m_vtQTEEndPos;
	
	public NewJumpQTE () {
		m_oDictQTEPosSet = new Dictionary<int, Vector3>();
		m_oDictLeavesAnim = new Dictionary<int, LeavesAnim>();

		m_iCurPointIndex = 0;
		m_fBezierTimeRatio = 1.0f;
	}

	public override void FixedUpdateQTE () {
	}

	public override void UpdateQTE () {
		// Only moves the player while kinematic; once EndQTEState restores physics, the rigidbody
		// takes over.
		if(m_oPlayer.m_euSlideState == EuSlideState.eu_qte_nophysic) {
			if (null != m_oBezier) {
				m_fBezierTime += m_fBezierTimeRatio *Time.deltaTime;
				if (m_fBezierTime < 0) {
					return;
				}
				// Clamping puts the final frame exactly on the target point even when deltaTime
				// overshoots.
				m_fBezierTime = m_fBezierTime > 1 ? 1 : m_fBezierTime;
				
				m_trsfrmRoler.position = m_oBezier.GetPointAtTime (m_fBezierTime);
				// Turns the player gradually toward the slide's standing direction, by a
				// Time.deltaTime fraction each frame.
				m_trsfrmRoler.forward = Vector3.Lerp(m_trsfrmRoler.forward ,m_oPlayer.m_oControlSlide.StandForward,Time.deltaTime);

				//点击操作。
			
				if (m_bTriggerInterrupt && m_fBezierTime > m_fQTEInterruptTime) {
					//游戏中断操作。
					Time.timeScale = 0.2f;
					//开启还原程序。
					m_bActiveRecoveryInterrupt = true;
					m_fRecoveryInterruptTime = Time.realtimeSinceStartup + 1;
					GameControlUI.Instance.ShowQTEClick ();
					m_bTriggerInterrupt = false;
					
				}
				if (m_fBezierTime > m_fPlayEndFlyAnimTime && m_bPlayEndFlyAnim) {
					//播放尾巴飞翔动画。
					m_oPlayer.SetCurPlayAnim (EuAnimationType.anim_fly_end ,2.0f);
					m_bPlayEndFlyAnim = false;
				}

				if (m_fBezierTime > 0.85f && m_bPlayLeavesAnim) {
					if (m_oDictLeavesAnim.ContainsKey (m_iCurPointIndex)) {
						m_oDictLeavesAnim [m_iCurPointIndex].PlayAnim ();
					}
					m_bPlayLeavesAnim = false;
				}

				// A finished hop chains straight into the next one. The new curve resets the time
				// to 0, so this fires once per hop.
				if (m_fBezierTime > 0.99f) {
					m_bToPoint = true;
					MovePointIndex();
				}

				// If no click arrived by 0.6, the same handler closes the prompt as a miss and its
				// result is ignored.
				if (m_bActiveRecoveryInterrupt && m_fBezierTime > 0.6f) {
					DealQTEClick();
				
				} 
			}
		} 
		
	}
	
	public override void QTEBegin() {
		MoveToFirstPoint();
	}
	
	public override void QTEEnter() {
	}
	
	public override bool QTEOperate () {
		return DealQTEClick();
	
	}

	/// <summary>
	/// A click counts only when the curve time is strictly between 0.45 and 0.55. Either way,
	/// normal time returns, the prompt is hidden and the fly-end animation plays at speed 2 - (0.6
	/// - t) * 5. At t = 0.5 that is 1.5, at 0.42 it is 1.1, and at the 0.6 timeout it is 2.
	/// </summary>
	private bool DealQTEClick() {
		bool state = false;
		if (m_fBezierTime > 0.45f && m_fBezierTime < 0.55f) {
			state = true;
		} 
		Time.timeScale = 1.0f;
		m_bActiveRecoveryInterrupt =false;
		GameControlUI.Instance.DisableQTEClick ();
		float animSpeed = 2.0f - (0.6f - m_fBezierTime) * 5.0f;
		m_oPlayer.SetCurPlayAnim (EuAnimationType.anim_fly_end ,animSpeed);

		return state;
	}

	public override void QTEReady() {
	}


	public override void QTEReadyData (Vector3 forceDir, Vector3 up, Vector3 pos,Vector3 flyTargetPos){
	}
	
	/// <summary>
	/// Ignored until the current hop has finished. Later hops use ratio 0.65 and an arc raised 25
	/// units; stepping past the last key resets the time scale and ends the event.
	/// </summary>
	public void MovePointIndex() {
		if (!m_bToPoint) {
			return;
		}
		m_iCurPointIndex ++;
		if (m_oDictQTEPosSet.ContainsKey (m_iCurPointIndex)) {
			m_fBezierTimeRatio = 0.65f;
			SetNextAnimCurve(25);
		}
		else {
			Time.timeScale = 1.0f;
			EndQTEState();
		}
		
	}
	
	/// <summary>
	/// The first hop has no arc height, so its control point is the plain midpoint and the path is
	/// a straight line.
	/// </summary>
	public void MoveToFirstPoint() {
		m_bToPoint = false;
		//播放第一个节点过程中的动画
		SetToNoPhysicState();
		m_iCurPointIndex = 0;
		SetNextAnimCurve(0);
	}
	
	/// <summary>
	/// Builds the curve from the player's current position to the point at m_iCurPointIndex, with
	/// the control point at the midpoint raised by offHeight. That key must exist in the
	/// dictionary, or the lookup throws.
	/// </summary>
	private void SetNextAnimCurve(float offHeight){
		Vector3 targetPos = m_oDictQTEPosSet[m_iCurPointIndex];
		Vector3 middlePos = (m_trsfrmRoler.position + targetPos) * 0.5f;

		middlePos.y += offHeight;
		
		m_oBezier = null;
		
		m_oBezier = new Bezier(m_trsfrmRoler.position ,middlePos,targetPos);
		m_fBezierTime = 0;
		m_bToPoint = false;
		m_oPlayer.SetCurPlayAnim (EuAnimationType.anim_fly);
		m_bPlayLeavesAnim = true;
		// Hops toward keys 0 to 3 arm the click interrupt. The hop to key 4 instead schedules the
		// fly-end animation at 0.7 and restores ratio 1, overriding the 0.65 that MovePointIndex
		// set.
		if (m_iCurPointIndex != 4) {
			m_bTriggerInterrupt = true;
		} else {
			m_fPlayEndFlyAnimTime = 0.7f;
			m_bPlayEndFlyAnim = true;
			m_fBezierTimeRatio = 1.0f;
		}
	}
	
	/// <summary>
	/// Visits the direct children of parentPos. The number after the Point or leaves prefix is
	/// remapped so that 1, 3, 5, 6 and 7 become keys 0 to 4; 7 applies only to points, and other
	/// numbers are dropped. For example, Point6 becomes key 3, while Point2 and leaves7 are
	/// skipped. Only the point set is cleared first; leaves entries are overwritten by key.
	/// </summary>
	public void InitPosSet(Transform parentPos) {
		m_oDictQTEPosSet.Clear ();
		foreach (Transform child in parentPos.GetComponentInChildren<Transform>()) {
			string objName = child.name;
			
			if (objName.StartsWith ("Point")) {
				int count = ConvertType.ToInt (objName.Substring(5));
				bool state = true;
				switch (count) {
				case 1:
					count = 0;
					break;
				case 3: 
					count = 1;
					break;
				case 5:
					count = 2;
					break;
				case 6:
					count = 3 ; 
					break;
				case 7: 
					count = 4;
					m_vtQTEEndPos = child.position;
					break;
				default: 
					state = false ;
					break;
				
				}
				if (state) {
					m_oDictQTEPosSet[count] = child.position;
				}
			} else if (objName.StartsWith ("leaves")) {
				
				int count = ConvertType.ToInt (objName.Substring(6));
				bool state = true;
				switch (count) {
				case 1:
					count = 0;
					break;
				case 3: 
					count = 1;
					break;
				case 5:
					count = 2;
					break;
				case 6:
					count = 3 ; 
					break;
				default: 
					state = false ;
					break;
				}
				
				if (state) {
					m_oDictLeavesAnim[count] = child.GetComponent<LeavesAnim>();
				}
			}
		}
	}
	
	
	/// <summary>
	/// Restores physics before telling the player the event has ended, then pushes the body 15
	/// units down and 10 forward in its local frame.
	/// </summary>
	private void EndQTEState() {
		ActivePhysicProperty ();
		m_oPlayer.SetQTEState (EuSlideState.eu_qte_exit);
		rigidbody.AddRelativeForce( new Vector3(0 ,-15 ,10) , ForceMode.Impulse);
	}
	
	protected void SetToNoPhysicState(){
		InactivePhysicProperty ();	
	}

	public override Vector3 GetNewPos() {
		return m_vtQTEEndPos;
	}

	/// <summary>
	/// Drop curve from beginPos to key 0 lowered by 9 units. Because the control point is the plain
	/// midpoint, the fall follows a straight line.
	/// </summary>
	public override Bezier  GetVehicleFallCurve(Vector3 beginPos) {
		Vector3 targetPos = m_oDictQTEPosSet[0];
		targetPos.y -= 9;
		Vector3 middlePos = (beginPos + targetPos) * 0.5f;
		return new Bezier(beginPos , middlePos ,targetPos);
	}
}
