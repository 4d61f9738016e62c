/*
 * Moves a position between two points over a duration, either restarting from the start on
 * reaching the end or bouncing back and forth. SetAnimData and ResetAnimType must both run before
 * GetCurPos, which advances progress by each frame's delta.
 */
using UnityEngine;

public class NormalAnim
{
    public delegate Vector3 AnimTypeDelegate(float delta);

    private Vector3 m_vtPosFrom;
    private Vector3 m_vtPosTo;
    private float m_fDuration;
    private float m_fCurDelta;
    private bool m_bTo;

    private AnimTypeDelegate m_oAnimDelegate;

    public NormalAnim()
    {

    }

    public void SetAnimData(Vector3 posFrom, Vector3 posTo, float duration)
    {
        m_vtPosFrom = posFrom;
        m_vtPosTo = posTo;
        m_fDuration = duration;

        m_fCurDelta = 0.0f;
        m_bTo = true;
    }

    /// <summary>
    /// Type 1 loops and type 2 ping-pongs; any other value keeps the previous mode.
    /// </summary>
    public void ResetAnimType(int type)
    {
        if (type == 1)
            m_oAnimDelegate = new AnimTypeDelegate(LoopAnim);
        else if (type == 2)
            m_oAnimDelegate = new AnimTypeDelegate(PingpongAnim);
    }

    public Vector3 GetCurPos(float delta)
    {
        return m_oAnimDelegate.Invoke(delta);
    }

    private Vector3 LoopAnim(float delta)
    {
        // delta becomes a fraction of the duration: with duration 2, a 0.5 delta advances progress
        // by 0.25. On reaching 1, progress wraps to 0 and any overshoot is dropped.
        delta /= m_fDuration;
        if (m_bTo)
        {
            m_fCurDelta += delta;
            if (m_fCurDelta >= 1)
            {
                m_fCurDelta = 0;
            }
        }

        return m_vtPosFrom * (1 - m_fCurDelta) + m_vtPosTo * m_fCurDelta;
    }

    private Vector3 PingpongAnim(float delta)
    {
        delta /= m_fDuration;
        if(m_bTo)
        {
            m_fCurDelta += delta;
            // Progress clamps at each end and reverses direction there.
            if(m_fCurDelta >= 1)
            {
                m_fCurDelta = 1;
                m_bTo = false;
            }
        }
        else
        {
            m_fCurDelta -= delta;
            if(m_fCurDelta <= 0)
            {
                m_fCurDelta = 0;
                m_bTo = true;
            }
        }

        return m_vtPosFrom * (1 - m_fCurDelta) + m_vtPosTo * m_fCurDelta;
    }

}
