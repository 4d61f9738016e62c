using UnityEngine;

/// <summary>
/// Normal sliding: the selected roler's tuned speed plus the speed tools, steered by tilt.
/// </summary>
public class NormalState
{
	// How far the player can steer from the middle of the pipe
	private const float SIDE_LIMIT = 4f;

	public float GetSpeed(float speedAdjust)
	{
		return DataAdjust.iNormalSpeed + speedAdjust;
	}

	public float UpdateSide(float side, float tilt)
	{
		return Mathf.Clamp(side + tilt * DataAdjust.fRotateMinForce * Time.deltaTime, -SIDE_LIMIT, SIDE_LIMIT);
	}
}
