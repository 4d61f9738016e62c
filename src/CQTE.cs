/*
 * Abstract base for a quick-time event that moves the singleton player, whose rigidbody and role
 * transform are fetched once in the constructor from Player.GetInstance(). Subclasses implement
 * the per-frame movement and curves. The two shared helpers switch the body between physics-driven
 * and script-driven motion, and record the matching slide state on the player.
 */
using UnityEngine;

public abstract class CQTE {
	
	protected Rigidbody rigidbody;
	protected Transform m_trsfrmRoler;
	protected Player m_oPlayer ;
	

	public CQTE () {
		m_oPlayer = Player.GetInstance();
		rigidbody = m_oPlayer.rigidbody;
		m_trsfrmRoler = m_oPlayer.m_trsfrmRoler;
	}

	public abstract void UpdateQTE();

	public abstract void FixedUpdateQTE();

	public virtual void QTEReady(){
	}


	public virtual void QTEEnter(){
	}

	/// <param name="forceDir">Force dir.</param>
	/// <param name="up">Up.</param>
	/// <param name="pos">Position.</param>
	/// <param name="flyTargetPos">Fly target position.</param>
	public abstract void QTEReadyData(Vector3 forceDir , Vector3 up, Vector3 pos,Vector3 flyTargetPos);
	
	public virtual bool QTEOperate() {
		return false;
	}
	
	public virtual void QTEBegin() {
		
	}
	
	/// <summary>
	/// Gives the body back to the physics engine with gravity on and a solid collider. The physics
	/// slide state then stops NewJumpQTE.UpdateQTE from writing the position, because that method
	/// only moves the transform in the no-physics state.
	/// </summary>
	public void ActivePhysicProperty() {
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.gameObject.GetComponent<Collider>().isTrigger = false;
		m_oPlayer.m_euSlideState = EuSlideState.eu_qte_physic;
		
	}
	
	public void InactivePhysicProperty() {
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		rigidbody.gameObject.GetComponent<Collider>().isTrigger = true;
		m_oPlayer.m_euSlideState = EuSlideState.eu_qte_nophysic;
	}

	public abstract Vector3 GetNewPos();
	public abstract Bezier GetVehicleFallCurve(Vector3 beginPos);
	
}
