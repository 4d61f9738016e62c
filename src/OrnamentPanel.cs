/*
 * Builds the shop panel for choosing an ornament: it instantiates the prefab, sets up every child
 * named item1, item2 and so on as a centerable, draggable entry, and scales up the last selected
 * one. ShiftDisplay and OnBtnDrag forward a new choice and drag movement to UIRolerMgr, which
 * updates the displayed ornament.
 */
using UnityEngine;

public class OrnamentPanel : SelectPanel {
	public OrnamentPanel(Transform trsPanelParent, SpringPanel.OnFinished finished) : base(0.8f, 0.6f)
	{
		m_objPanel = Object.Instantiate(Resources.Load("UI/PanelOrnamentInShop", typeof(GameObject))) as GameObject;
		
		m_arrSprite = new Transform[CommonData.m_iOrnamentCount];
		Transform[] childTrans = m_objPanel.transform.GetComponentsInChildren<Transform>();
		// Init runs with the ornament count before the loop writes into the per-item flag array.
		Init(CommonData.m_iOrnamentCount);
		int iSelectItem = GetLastSelectItem();
		
		GameObject objCenteredGrid = m_objPanel.transform.FindChild("GridOrnament").gameObject;
		objCenteredGrid.AddComponent<UIDragScrollView>();
		m_oUICenterOnChild = objCenteredGrid.AddComponent<UICenterOnChild>();
		
		CGameDataMgr gameDataMgr = CGameDataMgr.Instance;
		
		for(int i = 0; i < childTrans.Length; ++i)
		{
			if(childTrans[i].name.StartsWith("item"))
			{
				// The digits after 'item' are 1-based: item3 gives id 2.
				int iItemId = ConvertType.ToInt(childTrans[i].name.Substring(4)) - 1;	// 0 - 6
				// Until the tutorial is finished each entry's collider is off, so entries take no
				// touches.
				if(!gameDataMgr.IsFinishTutorial())
				{
					childTrans[i].GetComponent<Collider>().enabled = false;
				}
				childTrans[i].gameObject.AddComponent<UICenterOnClick>();
				childTrans[i].gameObject.AddComponent<UIDragScrollView>();
				
				m_arrSpriteSelectFlag[iItemId] = childTrans[i].FindChild("SpriteEquippedFlag").GetComponent<UISprite>();
				m_arrSpriteSelectFlag[iItemId].enabled = false;
					
					// Only the last selected entry gets the highlight scale, with z kept at 1;
					// every other entry gets the normal scale on all three axes.
					if(iItemId == iSelectItem)
					{
						m_objCurCenterObject = childTrans[i].gameObject;
						m_objCurCenterObject.transform.localScale = new Vector3(m_fHighlightScale, m_fHighlightScale, 1.0f);
					}
					else 
					{
						childTrans[i].localScale = new Vector3(m_fNormalScale, m_fNormalScale, m_fNormalScale);
					}
				
				m_arrSprite[iItemId] = childTrans[i];
			}
		}
		SetUICenterData(finished);
		
		AddParent(trsPanelParent);

		ShowSelectedFlag();
	}
	
	public override void ShowSelectedFlag()
	{
		if(UIRolerMgr.g_bSelectedOrnament)
			ShowSelectedFlag(UIRolerMgr.g_iSelectOrnamentIndex);
	}
	
	protected override int GetLastSelectItem()
	{
		if(m_oRolerMgr == null)
			return 0;
		return	m_oRolerMgr.CurSelectOrnament;
	}
	
	public override void ShiftDisplay(int itemId)
	{
		UIRolerMgr rolerMgr = UIRolerMgr.Instance;
		// itemId is 1-based while CurSelectOrnament is 0-based; the particle is stopped before the
		// ornament changes and played again after.
		int ornamentId = itemId - 1;
		rolerMgr.CurSelectOrnament	= ornamentId;
		rolerMgr.StopDisplayParticle();
		rolerMgr.ShowCurSelectOrnament();
		rolerMgr.PlayDisplayParticle(true);
	}
	
	public override void OnBtnDrag(Vector2 delta)
	{
		UIRolerMgr rolerMgr = UIRolerMgr.Instance;
		rolerMgr.DragCurOrnament(delta.x / 2 * Time.deltaTime);
	}
	
}
