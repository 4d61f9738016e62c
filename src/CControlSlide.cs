using UnityEngine;

/// <summary>
/// The player's slide control: forward speed, the sideways offset in the pipe and the track's
/// directions where the player stands. Without a state a shark or glider drives at its own speed
/// down the middle.
/// </summary>
public class CControlSlide
{
	private NormalState m_oState;
	private float m_fAutoSpeed;
	public float m_fSideOffset;

	public Vector3 StandForward { get; set; }
	public Vector3 StandRight { get; set; }

	public CControlSlide()
	{
		InitSpeedData();
		ChangeState(new NormalState());
	}

	public float Speed
	{
		get { return m_oState == null ? m_fAutoSpeed : m_oState.GetSpeed(); }
	}

	// Back to the selected roler's tuning
	public void InitSpeedData()
	{
		DataAdjust.InitBaseData(SelectUI.m_iSelectRolerIndex);
	}

	public void ChangeState(NormalState state)
	{
		m_oState = state;
	}

	public void AutoSlide(float speed)
	{
		m_oState = null;
		m_fAutoSpeed = speed;
		m_fSideOffset = 0;
	}

	public void UpdateSpeed(float tilt)
	{
		if (m_oState != null)
			m_oState.UpdateSpeed(Player.GetInstance().m_oToolMgr, tilt);
	}

	public void UpdateSide(float tilt)
	{
		if (m_oState != null)
			m_fSideOffset = m_oState.UpdateSide(m_fSideOffset, tilt);
	}
}
