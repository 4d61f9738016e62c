using UnityEngine;

/// <summary>
/// Slide time of the current run, for the finish-in-time goal. GameMgr drops it on scene exit.
/// </summary>
public class CalculateTime
{
    public static CalculateTime m_oInstance;
    private float m_fBeginTime;

    public static CalculateTime GetInstance()
    {
        if (m_oInstance == null)
        {
            m_oInstance = new CalculateTime();
        }
        return m_oInstance;
    }

    // Called when the run starts, and again after each revive's countdown.
    public void ResetBeginTime()
    {
        m_fBeginTime = Time.time;
    }

    public float GetSlideTime()
    {
        return Time.time - m_fBeginTime;
    }
}
