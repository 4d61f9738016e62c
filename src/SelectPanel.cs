using UnityEngine;

/// <summary>
/// Shop carousel: the centred item is enlarged and shown on the display; the equipped item carries
/// a flag.
/// </summary>
public abstract class SelectPanel
{
	protected Transform[] m_arrSprite;
	protected GameObject m_objPanel;
	protected UICenterOnChild m_oUICenterOnChild;
	protected UISprite[] m_arrSpriteSelectFlag;
	protected GameObject m_objCurCenterObject;
	protected float m_fHighlightScale;
	protected float m_fNormalScale;
	protected UIRolerMgr m_oRolerMgr;

	public SelectPanel(float fHighlightScale, float fNormalScale)
	{
		m_fHighlightScale = fHighlightScale;
		m_fNormalScale = fNormalScale;
		m_oRolerMgr = UIRolerMgr.Instance;
	}

	protected void Init(int iCount)
	{
		m_arrSpriteSelectFlag = new UISprite[iCount];
	}

	protected void AddParent(Transform trsParent)
	{
		UIMgr.SetToChildObject(m_objPanel.transform, trsParent);
	}

	protected void SetUICenterData(SpringPanel.OnFinished finished)
	{
		m_oUICenterOnChild.onFinished = finished;
		m_oUICenterOnChild.onCenter = OnCenter;
	}

	void OnCenter(GameObject objCenter)
	{
		m_objCurCenterObject.transform.localScale = new Vector3(m_fNormalScale, m_fNormalScale, m_fNormalScale);
		m_objCurCenterObject = objCenter;
		objCenter.transform.localScale = new Vector3(m_fHighlightScale, m_fHighlightScale, m_fHighlightScale);

		// "item3" is item id 3
		ShiftDisplay(ConvertType.ToInt(objCenter.name.Substring(4)));
	}

	/// <summary>
	/// Only the flag of the equipped index shows.
	/// </summary>
	protected void ShowSelectedFlag(int index)
	{
		for (int i = 0; i < m_arrSpriteSelectFlag.Length; i++) {
			m_arrSpriteSelectFlag[i].enabled = (i == index);
		}
	}

	public abstract void ShowSelectedFlag();
	protected abstract int GetLastSelectItem();
	public abstract void ShiftDisplay(int itemId);
	public abstract void OnBtnDrag(Vector2 delta);
}
