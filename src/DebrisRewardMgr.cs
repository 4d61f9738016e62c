/*
 * Shows the endless-mode debris progress toward the current reward, along with that reward's icon
 * and count. The constructor finds its widgets by child name and fills them once. Each Update call
 * adds one debris to the stored count, pulses the debris icon, and redraws. Shake jitters the
 * debris icon in place.
 */
using UnityEngine;

public class DebrisRewardMgr
{
    UISprite m_spriteRewardIcon;
    UILabel m_labRewardCount;
    UILabel m_labProgress;
    UISprite m_spriteProgress;

    //残片渐入动画
    GameObject m_objDebris;
    CGameDataMgr m_oGameData;

    Vector3 m_vtInitPos;
    TweenScale m_oTweenScale;
    public DebrisRewardMgr(GameObject objWidget)
    {
        // GetComponentInChildren returns objWidget's own transform first, so the loop below visits
        // its direct children.
        Transform trsWidget = objWidget.GetComponentInChildren<Transform>();


        foreach (Transform item in trsWidget)
        {
            switch (item.name)
            {
                case "LabelProgress":
                    {
                        m_labProgress = item.GetComponent<UILabel>();
                    }
                    break;
                case "SpriteProgress":
                    {
                        m_spriteProgress = item.GetComponent<UISprite>();
                    }
                    break;
                case "rewardIcon":
                    {
                        m_spriteRewardIcon = item.GetComponent<UISprite>();
                        m_labRewardCount = item.FindChild("Label").GetComponent<UILabel>();
                    }
                    break;
                case "SpriteLeftIcon":
                    {
                        m_objDebris = item.gameObject;
                        m_vtInitPos = item.localPosition;
						m_oTweenScale = item.GetComponent<TweenScale>();
                    }
                    break;

            }
        }
        m_oGameData = CGameDataMgr.Instance;
        UpdateData();
    }

    public void Update()
    {
        // The count lives in CGameDataMgr, so every call changes the shared game data, not just
        // this display.
        m_oGameData.DebrisCount++;

        m_objDebris.transform.localScale = Vector3.one;
        // Scaling forward and then reversing on finish makes one pulse. The scale is reset to one
        // first so each pulse starts from the same size.
        m_oTweenScale.SetOnFinished(() =>
        {
            m_oTweenScale.PlayReverse();
        });
        m_oTweenScale.PlayForward();
        UpdateData();
    }

    public void UpdateData()
    {
        //更新进度条、更新奖励物品及个数
        int rewardIndex = m_oGameData.GetGainRewardIndex();
        int maxCondition = m_oGameData.m_oEndlessModeData.GetRewardCondition(rewardIndex);
        m_labProgress.text = m_oGameData.DebrisCount + "/" + maxCondition;

        // With 3 debris toward a condition of 10, the label reads "3/10" and the fill is 0.3. The
        // clamp keeps the bar at 1 once the count passes the condition.
        float progress = Mathf.Clamp01(m_oGameData.DebrisCount * 1.0f / maxCondition);
        m_spriteProgress.fillAmount = progress;

        EuRewardType type = m_oGameData.m_oEndlessModeData.GetRewardType(rewardIndex);
        // Reward types not listed here leave the previous icon in place.
        switch (type)
        {
            case EuRewardType.eu_coins:
                {
                    m_spriteRewardIcon.spriteName = "daliang_yingbi_biaozi";
                }
                break;
            case EuRewardType.eu_gems:
                {
                    m_spriteRewardIcon.spriteName = "daliang_zhuangshi_biaozi";
                }
                break;
            case EuRewardType.eu_gold_bag:
                {
                    m_spriteRewardIcon.spriteName = "wujin_shipin";
                }
                break;
            case EuRewardType.eu_king:
                {
                    m_spriteRewardIcon.spriteName = "wujin_yangtuo";
                }
                break;
        }

        int count = m_oGameData.m_oEndlessModeData.GetRewardCount(rewardIndex);
        m_labRewardCount.text = "x" + count;
    }

    public void Shake()
    {
        float offset = 0.005f;
        // The icon jitters up to ±0.005 around its original position, so repeated calls never
        // accumulate drift.
        m_objDebris.transform.localPosition = m_vtInitPos + (new Vector3(Random.Range(-offset, offset), Random.Range(-offset, offset), 0));
    }
}
