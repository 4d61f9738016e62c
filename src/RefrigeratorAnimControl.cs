/*
 * Refrigerator role animations: roll speeds are fixed at plus or minus 1, hypsokinesis requests
 * play anim_idle instead, and SetUsingRotateAnim does nothing, so the base names stay in place.
 */
using UnityEngine;

public class RefrigeratorAnimControl : RolerAnimation
{
	public RefrigeratorAnimControl ()
	{
		m_fThirdRotateSpeed = 1.0f;
		m_fFirstRotateSpeed = 1.0f;
		arrAnimSpeed = new float[]{1.0f , m_fThirdRotateSpeed ,-m_fThirdRotateSpeed , m_fThirdRotateSpeed , -m_fThirdRotateSpeed , 0.8f,0.9f ,1.3f ,1,1.3f, 0.5f,2.0f,1.0f};
	}
	
	
	public override void SetCurPlayAnim(EuAnimationType state){
		if (state ==EuAnimationType.anim_hypsokinesis) {
			state = EuAnimationType.anim_idle;		
		}
		base.SetCurPlayAnim(state);
	}

	public override void SetUsingRotateAnim(){
	}
}
