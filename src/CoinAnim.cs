/*
 * Flies a coin sprite from one point to another along a quadratic Bezier curve, after a delay.
 * Init or InitLine must set the path before PlayAnim, because Update reads m_oBezier every frame.
 * Update measures time with realtimeSinceStartup, so a changed timeScale does not slow or stop the
 * flight. The sprite is hidden until the delay runs out, and the object deactivates itself when
 * the flight ends. The timed PlayAnim overload also schedules the pickup sound and the coin
 * increment.
 */
using UnityEngine;

public class CoinAnim : MonoBehaviour {
    bool m_bPlayAnim = false;
    float m_fCurPlayTime = 0.0f;
    Bezier m_oBezier = null;
    public AnimationCurve m_oAnimationCurve = null;

    float m_fDelayTime = 0;
    float m_fBeginStartTime = 0.0f;
    private bool bActive = false;

    private UISprite m_oSprite = null; 
    void Awake()
    {
        m_oSprite = GetComponent<UISprite>();

        // Keys at (0,0) and (1,1) make the evaluated curve start at fromPos and finish at toPos.
        // The inspector-assigned curve shapes the easing between them.
        m_oAnimationCurve.AddKey(new Keyframe(0.0f, 0.0f));
        m_oAnimationCurve.AddKey(new Keyframe(1.0f, 1.0f));
    }

    public void Init(Vector3 fromPos, Vector3 toPos)
    {
        // The control point is the midpoint jittered by up to ±0.35 on x and y, so each coin arcs
        // slightly differently.
        Vector3 targetCtrl = (fromPos + toPos) * 0.5f;
        float randomPos = 0.35f;
        targetCtrl.y += Random.Range(-randomPos, randomPos);
        targetCtrl.x += Random.Range(-randomPos, randomPos);
        m_oBezier = new Bezier(fromPos, targetCtrl, toPos);
    }

    float m_fDuration;
	// Update is called once per frame
	void Update () 
    {
        if (m_bPlayAnim)
        {
            float deltaTime = Time.realtimeSinceStartup - m_fBeginStartTime;
            // Resetting the timestamp each frame means deltaTime is only the time since the
            // previous Update.
            m_fBeginStartTime = Time.realtimeSinceStartup;
            m_fDelayTime -= deltaTime;
            // The sprite stays hidden until the start delay (the caller's, or a random 0.01 to
            // 0.25 s) has run out.
            if (m_fDelayTime > 0.0f)
                return;

            if (!bActive)
            {
                m_oSprite.enabled = true;
                bActive = true;
            }
            m_fCurPlayTime += deltaTime;
            // The time is clamped to the duration and the object deactivated. The position below
            // is still set for this frame, so the coin lands exactly on toPos.
            if (m_fCurPlayTime >= m_fDuration)
            {
                m_bPlayAnim = false;
                m_fCurPlayTime = m_fDuration;
                gameObject.active = false;
            }

            float fCurveTime = m_oAnimationCurve.Evaluate(m_fCurPlayTime / m_fDuration);

            transform.position = m_oBezier.GetPointAtTime(fCurveTime);
        }
	}

    public void PlayAnim()
    {
        gameObject.active = true;
        m_oSprite.enabled = false;
        bActive = false;
        m_fCurPlayTime = 0.0f;
        m_fBeginStartTime = Time.realtimeSinceStartup;
        m_bPlayAnim = true;
        m_fDelayTime = Random.Range(0.01f, 0.25f);
        m_fDuration = 1.0f;
    }

    //持续时长
    public void PlayAnim(float duration, float delayTime)
    {
        gameObject.active = true;
        m_oSprite.enabled = false;
        bActive = false;
        m_fCurPlayTime = 0.0f;
        m_fBeginStartTime = Time.realtimeSinceStartup;
        m_bPlayAnim = true;
        m_fDelayTime = delayTime;
        m_fDuration = duration;
        // The reward fires at 80% of the total time: a 0.5 s delay and a 1 s duration gives (0.5 +
        // 1) × 0.8 = 1.2 s.
        Invoke("DelayPlayTweenAnim", (delayTime + duration) * 0.8f);
    }
    void DelayPlayTweenAnim()
    {
        GameMgr.Instance.PlayAudio(EuAudioType.eu_pick_coin);
        Player.GetInstance().IncreaseCoin();
    }


    public void InitLine(Vector3 fromPos, Vector3 toPos)
    {
        Vector3 targetCtrl = (fromPos + toPos) * 0.5f;
        float randomPos = 0.35f;
        targetCtrl.y += Random.Range(-randomPos, randomPos);
        targetCtrl.x += Random.Range(-randomPos, randomPos);
        m_oBezier = new Bezier(fromPos, targetCtrl, toPos);
    }
}
