/*
 * Builds one scroll-list entry per reward row and lets each reward be claimed once. CreateItem
 * must run first, because it fills the flag-sprite and tween arrays that SetGainFlag later
 * toggles; array index, row index and item name all match. A row's tween is enabled while the row
 * is claimable, meaning not yet claimed and DebrisCount is at or above its condition. Claiming
 * grants the reward, shows the flag, disables the tween and saves the claimed state.
 */
using UnityEngine;

public class EndlessModeRewardItem
{

	private EndlessModeData m_oEndlessModeData;
	private UISprite[] arrSpriteGainFlag;
	private TweenScale[] arrTweenScale;
	private CGameDataMgr m_oGameData;
	
	public EndlessModeRewardItem()
	{
		m_oGameData = CGameDataMgr.Instance;
		m_oEndlessModeData = m_oGameData.m_oEndlessModeData;
	}
	
	public void CreateItem(UIScrollView oUIScrollView, UIGrid oUIGrid, UILogic uiLogic)
	{
		oUIGrid.gameObject.AddComponent<UIDragScrollView>();
		
		GameObject prefabItem = Resources.Load("UI/EndlessItem", typeof(GameObject)) as GameObject;
		int count = m_oEndlessModeData.ItemCount;
		arrSpriteGainFlag = new UISprite[count];
		arrTweenScale = new TweenScale[count];
		for(int i = 0; i < count; i++)
		{
			GameObject item = (GameObject)GameObject.Instantiate(prefabItem);
			item.AddComponent<UIDragScrollView>();
			item.name = i.ToString();
			// Each item gets id 3200 plus its row index, so row 2 gets 3202.
			uiLogic.Init(item, 3200 + i, true);

			Transform background = item.transform.FindChild("background");
			arrTweenScale[i] = background.GetComponent<TweenScale>();
			
			UISprite icon = background.FindChild("icon").GetComponent<UISprite>();
			icon.spriteName = GetTypeName(m_oEndlessModeData.GetRewardType(i));
			
			UILabel LabelReward = background.FindChild("LabelReward").GetComponent<UILabel>();
			LabelReward.text = "x" + m_oEndlessModeData.GetRewardCount(i);
			
			// The condition label is a sibling of background under the item root, not a child of
			// background.
			UILabel LabelCondition = background.parent.FindChild("LabelCondition").GetComponent<UILabel>();
			LabelCondition.text = string.Empty + m_oEndlessModeData.GetRewardCondition(i);
			
			arrSpriteGainFlag[i] = background.FindChild("flag").GetComponent<UISprite>();
			arrSpriteGainFlag[i].enabled = m_oGameData.IsGainRewardItem(i);
			
			oUIGrid.AddChild(item.transform);
			
			// A row with condition 50 that is unclaimed starts its tween at 60 debris, but not at
			// 40.
			if(!m_oGameData.IsGainRewardItem(i) && m_oGameData.DebrisCount >= m_oEndlessModeData.GetRewardCondition(i))
			{
				arrTweenScale[i].enabled = true;
			}
		}
		
		oUIGrid.Reposition();
		oUIScrollView.ResetPosition();
	}
	
	/// <summary>
	/// Returns false without changing anything when debris is below the condition or the row is
	/// already claimed. Returns true after granting the reward.
	/// </summary>
	public bool SetGainFlag(int index, UILogic uiLogic)
	{
		if(m_oEndlessModeData.GetRewardCondition(index) > m_oGameData.DebrisCount)
		{
			return false;
		}
		
		if(m_oGameData.IsGainRewardItem(index))
		{
			return false;
		}
		
		// 获取奖励
		switch(m_oEndlessModeData.GetRewardType(index))
		{
		case EuRewardType.eu_coins:
			m_oGameData.AddCoinCount(m_oEndlessModeData.GetRewardCount(index));
			uiLogic.PlayAudio(EuAudioType.eu_get_coin);
			break;
		case EuRewardType.eu_gems:
			m_oGameData.AddDiamondCount( m_oEndlessModeData.GetRewardCount(index) );
			uiLogic.PlayAudio(EuAudioType.eu_get_diamonds);
			break;
		case EuRewardType.eu_gold_bag:
			// Ornament 3 is raised to level 1 only from level 0, so an existing higher level is
			// kept.
			int ornamentId = 3;
			if( m_oGameData.GetOrnamentLevel(ornamentId) == 0 )
			{
				m_oGameData.SetOrnamentLevel(ornamentId, 1);
			}
			break;
		case EuRewardType.eu_king:
			int rolerId = 5;
			if( !m_oGameData.IsRolerUnlock(rolerId) )
			{
				m_oGameData.UnlockRoler(rolerId);
			}
			break;
		}

		arrSpriteGainFlag[index].enabled = true;
		arrTweenScale[index].enabled = false;
		m_oGameData.SaveGainFlag(index);
		
		return true;
	}
	
	/// <summary>
	/// Types not listed here leave the sprite name empty.
	/// </summary>
	private string GetTypeName(EuRewardType euType)
	{
		string type = string.Empty;
		
		switch(euType)
		{
		case EuRewardType.eu_coins:
			type = "shuuangbei_jinbi";
			break;
		case EuRewardType.eu_gems:
			type = "shuangbei_zhuanshi";
			break;
		case EuRewardType.eu_gold_bag:
			type = "wujin_shipin";
			break;
		case EuRewardType.eu_king:
			type = "wujin_yangtuo";
			break;
		}
		
		return type;
	}
	
}
