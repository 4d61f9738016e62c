/*
 * One power-up icon with a fill bar and a four-state cycle: inactive, sliding in, shown, sliding
 * out. UpdateProgress sets the fill and changes state from the fraction it receives, and ShowAnim
 * slides the icon along x between the hidden and shown positions.
 */
using UnityEngine;

public class PropState
{
	private const float SHOW_X_POS = -212.0f;
	private const float HIDE_X_POS = -400.0f;
	private UISprite m_spriteIcon;
	private UISprite m_spriteLife;
	private UISprite m_spriteBackground;
	
	private EuPropUIState m_euPropState;
	private Transform m_trs;
	private float m_fPercent;
	
	public PropState(GameObject item, string name, EuProp prop)
	{
		m_trs = item.transform;
		m_trs.localPosition = new Vector3(HIDE_X_POS, 0.0f, 0.0f);
		
		m_spriteIcon = item.GetComponent<UISprite>();
		m_spriteIcon.spriteName = name;
		m_spriteLife = item.transform.FindChild("Life").GetComponent<UISprite>();
		// Reverse and speed-down props use one life sprite, and every other prop uses another.
		if(prop == EuProp.eu_prop_reverse || prop == EuProp.eu_prop_speeddown)
		{
			m_spriteLife.spriteName = "zhuangtai_hongse";
		}
		else
		{
			m_spriteLife.spriteName = "zhuangtai_lvse";
		}
		
		m_spriteBackground = item.transform.FindChild("Sprite").GetComponent<UISprite>();
		
		m_euPropState = EuPropUIState.eu_inactive;
	}
	
	public EuPropUIState EuPropState
	{
		get{return m_euPropState;}
	}
	
	public void Active(bool bActive)
	{
		if(!bActive)
		{
			m_euPropState = EuPropUIState.eu_inactive;
		}
		
		m_spriteIcon.enabled = bActive;
		m_spriteLife.enabled = bActive;
		m_spriteBackground.enabled = bActive;
	}
	
	public void UpdateProgress(float percent)
	{
		percent = Mathf.Clamp01(percent);
		m_spriteLife.fillAmount = percent;
		// Sliding in starts only from inactive when the fill is nearly full, and sliding out only
		// from fully shown when it is nearly empty, so an icon still sliding in finishes before it
		// can leave.
		if(percent > 0.99f && m_euPropState == EuPropUIState.eu_inactive)
		{
			Active(true);
			m_euPropState = EuPropUIState.eu_show;
			m_fPercent = 0.0f;
		}
		if(percent < 0.01f && m_euPropState == EuPropUIState.eu_active)
		{
			m_euPropState = EuPropUIState.eu_back;
			m_fPercent = 1.0f;
		}
	}
	
	public void SetPosition(float y)
	{
		Vector3 pos = m_trs.localPosition;
		pos.y = y;
		m_trs.localPosition = pos;
	}
	
	public void ShowAnim()
	{
		if(m_euPropState == EuPropUIState.eu_back)
		{
			// At 4 per second a full slide takes about a quarter second; x moves between -400
			// hidden and -212 shown, so halfway sits at -306.
			m_fPercent -= Time.deltaTime * 4.0f;
			if(m_fPercent < 0.0f)
			{
				m_fPercent = 0.0f;
				m_euPropState = EuPropUIState.eu_inactive;
				Active(false);
			}
		}
		else if(m_euPropState == EuPropUIState.eu_show)
		{
			m_fPercent += Time.deltaTime * 4.0f;
			if(m_fPercent > 1.0f)
			{
				m_fPercent = 1.0f;
				m_euPropState = EuPropUIState.eu_active;
			}
		}
		else
		{
			return ;
		}
		Vector3 pos = m_trs.localPosition;
		pos.x = HIDE_X_POS * (1 - m_fPercent) + SHOW_X_POS * m_fPercent;
		m_trs.localPosition = pos;
	}
}
