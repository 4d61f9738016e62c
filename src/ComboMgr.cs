/*
 * Drives a three-tier combo counter display. UpdateCount is called on each hit with the running
 * count. It picks the tier, swaps which tier object is visible, plays a voice line on a tier
 * change, and jitters and relabels the active tier. It also refreshes a 0.05 s lifetime.
 * UpdateState runs every frame: once that lifetime lapses, it shrinks the label and resets the
 * shared parent scale tween. While the top tier is active, it also steps a fire flipbook.
 */
using UnityEngine;

//连击管理器
public class ComboMgr
{
    Combo[] m_arrComboState;
    int m_iCurComboIndex;
    //存活时间
    float m_fLifeTime;
    SerialFrameAnim m_oFireFrameAnim;
    //连击系数
    float m_fCurComboProgress;

    TweenScale m_oTweenScale;
    public ComboMgr(params GameObject[] arrObjectCombo)
    {
        // One TweenScale on the parent of the first combo object is shared by every tier.
        m_oTweenScale = arrObjectCombo[0].transform.parent.GetComponent<TweenScale>();
        m_arrComboState = new Combo[arrObjectCombo.Length];
        for (int i = 0; i < arrObjectCombo.Length; i++)
        {
            m_arrComboState[i] = new Combo(arrObjectCombo[i], false);
            // Only the third object, the top tier, gets the flipbook: six frames at 0.1 s each.
            // The constructor therefore needs at least three objects.
            if (i == 2)
            {
                UISprite sprite = arrObjectCombo[i].GetComponent<UISprite>();
                m_oFireFrameAnim = new SerialFrameAnim(sprite, 0.1f, "combo1",
                    "combo2", "combo3", "combo4", "combo5", "combo6");
            }
        }
        m_fLifeTime = 0.0f;
        m_iCurComboIndex = 0;
        m_fCurComboProgress = 0.0f;
    }

    public float ComboProgress
    {
        get
        {
            return m_fCurComboProgress;
        }
    }
    public void UpdateCount(int count)
    {
        // Counts below 5 also stay on tier 0. Tier 0 covers 5–30, tier 1 covers 31–50, and tier 2
        // covers 51 and up, so count 40 gives tier 1.
        int top = 0;
        if (count >= 5 && count < 31)
        {
            top = 0;
        }
        else if (count >= 31 && count < 51)
        {
            top = 1;
        }
        else if (count >= 51)
        {
            top = 2;
        }

        // Progress rises 0.02 per hit and saturates at 50 hits: count 30 gives 0.6.
        m_fCurComboProgress = count * 0.02f;
        if (m_fCurComboProgress > 1.0f)
            m_fCurComboProgress = 1.0f;

        if (m_iCurComboIndex != top)
        {
            //上一个tween动画
            m_arrComboState[m_iCurComboIndex].ActiveCombo(false);

            m_iCurComboIndex = top;
            //下一个tween动画
            m_arrComboState[m_iCurComboIndex].ActiveCombo(true);


            //播放语音
            EuAudioType type = (EuAudioType)((int)EuAudioType.eu_combo_2 + (m_iCurComboIndex - 1));
            // The voice offset is the tier minus one, so tier 1 plays eu_combo_2 and tier 2 plays
            // the enum value after it.
            GameMgr.Instance.PlayAudio(type);

        }
        // Called again even when the tier has not changed; ActiveCombo ignores repeat calls.
        m_arrComboState[m_iCurComboIndex].ActiveCombo(true);

        m_oTweenScale.PlayForward();

        m_arrComboState[m_iCurComboIndex].Shake();
        m_arrComboState[m_iCurComboIndex].UpdateLabel(count);

        // Without another hit within 0.05 s, UpdateState starts reversing the display.
        m_fLifeTime = 0.05f;
    }


    public void UpdateState(float delta)
    {
        m_fLifeTime -= Time.deltaTime;
        if (m_fLifeTime < 0)
        {
            // After expiry, this runs every frame until the next hit refreshes m_fLifeTime.
            m_arrComboState[m_iCurComboIndex].Reverse();
            m_oTweenScale.ResetToBeginning();
        }
        if (m_iCurComboIndex == 2)
        {
            m_oFireFrameAnim.Update(Time.deltaTime);
        }
    }
    public void ActiveCurCombo(bool bActive)
    {
        m_arrComboState[m_iCurComboIndex].ActiveCombo(bActive);
    }
    /// <summary>
    /// The tier goes back to 0 without a voice line, and every tier object is hidden.
    /// </summary>
    public void ResetComboState()
    {
        m_fCurComboProgress = 0.0f;
        m_iCurComboIndex = 0;
        for (int i = 0; i < m_arrComboState.Length; i++)
        {
            m_arrComboState[i].ActiveCombo(false);
        }
    }
}


//个数动画条目
public class Combo
{
    GameObject m_objComboParent = null;
    UILabel m_labelComboCount = null;
    bool m_bActive;
    TweenScale m_tweenScale;
    Vector3 m_vtInitPos;
    /// <summary>
    /// The starting local position is kept so Shake jitters around a fixed point instead of
    /// drifting.
    /// </summary>
    public Combo(GameObject comboParent, bool bInitActive)
    {
        m_objComboParent = comboParent;
        m_vtInitPos = comboParent.transform.localPosition;
        UILabel comboLabel = m_objComboParent.transform.FindChild("LabCombo").GetComponent<UILabel>();
        m_labelComboCount = comboLabel;
        m_bActive = bInitActive;
        m_objComboParent.SetActiveRecursively(bInitActive);

        m_tweenScale = comboLabel.GetComponent<TweenScale>();
    }
    
    public void Shake()
    {
        float offset = 0.005f;
        // The offset is up to ±0.005 on x and y around the initial position, never added to the
        // previous shake.
        m_objComboParent.transform.localPosition = m_vtInitPos + new Vector3(Random.Range(-offset, offset), Random.Range(-offset, offset), 0);
    }
    public void UpdateLabel(int count)
    {
        // The [i]…[/i] tags are NGUI label markup for italics.
        m_labelComboCount.text = string.Format("[i]x {0}[/i]", count);
        m_tweenScale.PlayForward();
    }
    public void Reverse()
    {
        m_tweenScale.PlayReverse();
    }
    public void ActiveCombo(bool bActive)
    {
        // Repeated calls with the same state do nothing, so UpdateCount can call this every hit.
        if (m_bActive == bActive)
            return;
        m_bActive = bActive;
        m_objComboParent.SetActiveRecursively(bActive);
    }
}
