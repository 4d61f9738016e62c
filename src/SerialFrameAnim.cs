/*
 * Cycles a UISprite through the given sprite names, showing the first at once and moving one frame
 * per elapsed interval, wrapping to the start.
 */
using UnityEngine;

/// <summary>
/// Steps a sprite through its frames, one frame every interval seconds, looping.
/// </summary>
public class SerialFrameAnim
{
    UISprite m_spriteTarget;
    string[] m_arrFrames;
    float m_fInterval;
    float m_fTime;
    int m_iCurFrame;

    public SerialFrameAnim(UISprite sprite, float interval, params string[] frames)
    {
        m_spriteTarget = sprite;
        m_fInterval = interval;
        m_arrFrames = frames;
        m_iCurFrame = 0;
        m_fTime = 0.0f;
        m_spriteTarget.spriteName = m_arrFrames[0];
    }

    public void Update(float delta)
    {
        m_fTime += delta;
        // With a loop, a long delta skips frames: interval 0.1 and delta 0.25 advance two frames
        // and keep 0.05.
        while (m_fTime >= m_fInterval)
        {
            m_fTime -= m_fInterval;
            m_iCurFrame = (m_iCurFrame + 1) % m_arrFrames.Length;
            m_spriteTarget.spriteName = m_arrFrames[m_iCurFrame];
        }
    }
}
