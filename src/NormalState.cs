using UnityEngine;

/// <summary>
/// Normal sliding: the selected roler's tuned speed plus the speed tools, steered by tilt.
/// </summary>
public class NormalState
{
	// How far the player can steer from the middle of the pipe
	private const float SIDE_LIMIT = 4f;

	// Each speed tool adds its fixed buff while it runs
	public float GetSpeed(CToolMgr toolMgr)
	{
		float fSpeed = DataAdjust.iNormalSpeed;
		if (toolMgr.m_bSpeedUpActive)
			fSpeed += CommonData.SPEED_UP_BUFF_NORMAL_SPEED;
		if (toolMgr.m_bSpeedDownActive)
			fSpeed += CommonData.SPEED_DOWN_BUFF_NORMAL_SPEED;
		return fSpeed;
	}

	public float UpdateSide(float side, float tilt)
	{
		return Mathf.Clamp(side + tilt * DataAdjust.fRotateMinForce * Time.deltaTime, -SIDE_LIMIT, SIDE_LIMIT);
	}
}
