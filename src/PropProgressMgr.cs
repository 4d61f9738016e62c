/*
 * Drives the column of power-up timer icons: the constructor creates one hidden PropState per
 * prop, and Update feeds each icon the fraction of its timer left and stacks the visible ones
 * vertically. PropState decides from that fraction when to slide in or out, and Update also calls
 * its slide animation each time.
 */
using UnityEngine;

public class PropProgressMgr
{
	private const int PropCount	= 8;
	private CToolMgr m_oToolMgr;
	private PropState[] m_arrPropState;
	private EuProp[] m_arrShowProp;
	
	public PropProgressMgr(CToolMgr toolMgr, Transform parent)
	{
		m_oToolMgr = toolMgr;
		m_arrPropState	= new PropState[PropCount];
		m_arrShowProp	= new EuProp[PropCount];
		
		Object original = Resources.Load("UI/PropIcon", typeof(GameObject));
		
		string[] strArray = {"zhuangtai_jiashu", "zhuangtai_guike", "zhuangtai_chitie", "zhuangtai_X2", "zhuangtai_ganrao",
			"zhuangtai_shayu", "zhuangtai_wudi", "zhuangtai_hang_glider"};
		for(int i = 0; i < PropCount; ++i)
		{
			GameObject idItem = Object.Instantiate(original) as GameObject;
			UIMgr.SetToChildObject(idItem.transform, parent);
			
			// Slot i shows prop value i + 1 and uses the i-th sprite name, so the name array must
			// follow the order of the prop values.
			EuProp prop = (EuProp)(i + 1);
			m_arrShowProp[i] = prop;
			m_arrPropState[i] = new PropState(idItem, strArray[i], prop);
			m_arrPropState[i].Active(false);
		}
	}
	
	public void Update()
	{
		float yValue = 312.0f;
		for(int i = 0; i < PropCount; ++i)	// 0 - 7
		{
			float percent = 0.0f;
			switch(m_arrShowProp[i])
			{
			case EuProp.eu_prop_speedup:
				percent = m_oToolMgr.fSpeedUpTime / CommonData.TOOL_TIME_SPEEDUP;
				break;
			case EuProp.eu_prop_speeddown:
				percent = m_oToolMgr.fSpeedDownTime / CommonData.TOOL_TIME_SPEEDDOWN;
				break;
			// Magnet, shark and shield read their timers only while active; otherwise the fraction
			// stays 0, which starts the slide-out of a shown icon.
			case EuProp.eu_prop_magnet:
				if(m_oToolMgr.m_bMagnetActive)
				{
					percent = m_oToolMgr.fMagnetUsingTime / CommonData.TOOL_TIME_MAGNET;
				}
				break;
			case EuProp.eu_prop_doublecoin:
				percent = m_oToolMgr.fDoubleCoinUsingTime / CommonData.TOOL_TIME_DOUBLECOIN;
				break;
			case EuProp.eu_prop_reverse:
				percent = m_oToolMgr.fReverseTime / CommonData.TOOL_TIME_REVERSE_CONTROL;
				break;
			case EuProp.eu_prop_shark:
				if(m_oToolMgr.m_bSharkActive)
				{
					percent = m_oToolMgr.fSharkTime / CommonData.TOOL_TIME_SHARK;
				}
				break;
			case EuProp.eu_prop_shield:
				if(m_oToolMgr.m_bShieldActive)
				{
					percent = m_oToolMgr.fShieldTime / CommonData.TOOL_TIME_SHIELD;
				}
				break;
			case EuProp.eu_prop_auto_fly:
				percent = m_oToolMgr.fAutoFlyTime / CommonData.TOOL_TIME_AUTO_FLY;
				break;
			}
			// Icons that are not inactive stack downward from 312 in steps of 38, so the third
			// visible one sits at 236. An icon that turns on during this frame's UpdateProgress is
			// placed on the next frame.
			if(m_arrPropState[i].EuPropState != EuPropUIState.eu_inactive)
			{
				m_arrPropState[i].SetPosition(yValue);
				yValue -= 38.0f;
			}
			
			m_arrPropState[i].UpdateProgress(percent);
			m_arrPropState[i].ShowAnim();
		}
	}
}
