using UnityEngine;

/// <summary>
/// The bucket's ink over the screen: a sprite on the HUD that drains away over INK_TIME seconds.
/// </summary>
public class SprayInk : MonoBehaviour
{
    public static SprayInk m_oInstance;
    private const float INK_TIME = 5.0f;
    private UISprite m_spriteInk;
    // Below zero while no ink is on the screen.
    private float m_fInkTime = -1.0f;

    void Awake()
    {
        m_oInstance = this;
        m_spriteInk = GetComponent<UISprite>();
        m_spriteInk.enabled = false;
    }

    void Update()
    {
        if (m_fInkTime < 0)
            return;
        m_fInkTime -= Time.deltaTime;
        if (m_fInkTime < 0)
            DisableScreenInk();
        else
            m_spriteInk.fillAmount = m_fInkTime / INK_TIME;
    }

    public void ActiveSprayInk()
    {
        m_fInkTime = INK_TIME;
        m_spriteInk.fillAmount = 1.0f;
        m_spriteInk.enabled = true;
    }

    public void DisableScreenInk()
    {
        m_fInkTime = -1.0f;
        m_spriteInk.enabled = false;
    }

    public float GetInkTime()
    {
        return m_fInkTime;
    }
}
