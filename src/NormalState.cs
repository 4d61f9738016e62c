using UnityEngine;

/// <summary>
/// Normal sliding: the selected roler's tuned speed plus the speed tools, steered by tilt.
/// </summary>
public class NormalState
{
	// How far the player can steer from the middle of the pipe
	private const float SIDE_LIMIT = 4f;
	// Tilt past which the tilt is held, as for the roler's lean
	private const float HOLD_TILT = 0.1f;

	// The slide starts at the min speed
	private float m_fSpeed = DataAdjust.iMinSpeed;
	// How long the tilt has been held
	private float m_fTiltTime;

	public float GetSpeed()
	{
		return m_fSpeed;
	}

	// The init acceleration takes the speed up to the normal speed, the run acceleration on to the
	// max; while the tilt is held the down acceleration slows it. Each speed tool moves min, normal
	// and max by its buffs.
	public void UpdateSpeed(CToolMgr toolMgr, float tilt)
	{
		float fMin = DataAdjust.iMinSpeed, fNormal = DataAdjust.iNormalSpeed, fMax = DataAdjust.iMaxSpeed;
		if (toolMgr.m_bSpeedUpActive)
		{
			fMin += CommonData.SPEED_UP_BUFF_MIN_SPEED;
			fNormal += CommonData.SPEED_UP_BUFF_NORMAL_SPEED;
			fMax += CommonData.SPEED_UP_BUFF_MAX_SPEED;
		}
		if (toolMgr.m_bSpeedDownActive)
		{
			fMin += CommonData.SPEED_DOWN_BUFF_MIN_SPEED;
			fNormal += CommonData.SPEED_DOWN_BUFF_NORMAL_SPEED;
			fMax += CommonData.SPEED_DOWN_BUFF_MAX_SPEED;
		}
		float fAcceleration = DataAdjust.iRunAcceleration;
		if (m_fSpeed < fNormal)
			fAcceleration = DataAdjust.iInitAcceleration;
		else if (Mathf.Abs(tilt) > HOLD_TILT)
			fAcceleration = DataAdjust.iDownAcceleration;
		m_fSpeed = Mathf.Clamp(m_fSpeed + fAcceleration * Time.deltaTime, fMin, fMax);
	}

	// The rotate force goes from its min to its max with the time factor while the tilt is held
	public float UpdateSide(float side, float tilt)
	{
		m_fTiltTime = Mathf.Abs(tilt) > HOLD_TILT ? m_fTiltTime + Time.deltaTime : 0f;
		float fForce = Mathf.Lerp(DataAdjust.fRotateMinForce, DataAdjust.fRotateMaxForce, m_fTiltTime * DataAdjust.fRotateTimeFactor);
		return Mathf.Clamp(side + tilt * fForce * Time.deltaTime, -SIDE_LIMIT, SIDE_LIMIT);
	}
}
