/*
 * Builds the shop's scrolling character panel from a prefab. Each descendant whose name starts
 * with item is made draggable and click-to-center, and its equipped-flag sprite and transform are
 * stored at slot N-1. The last selected item starts centred at highlight scale, and the rest start
 * at normal scale. ShiftDisplay maps a 1-based item id onto UIRolerMgr's 0-based current
 * selection. Drags pass a frame-scaled horizontal delta to UIRolerMgr.DragCurRoler.
 */
using UnityEngine;

class RolerPanel : SelectPanel
{
    public RolerPanel(Transform trsPanelParent, SpringPanel.OnFinished finished)
        : base(0.8f, 0.6f)
    {
        m_arrSprite = new Transform[CommonData.m_iRolerCount];

        m_objPanel = Object.Instantiate(Resources.Load("UI/PanelRolersInShop", typeof(GameObject))) as GameObject;

        // This list also holds nested descendants and the root itself, so the loop below keeps
        // only names starting with item.
        Transform[] arrTrs = m_objPanel.transform.GetComponentsInChildren<Transform>();

        Init(CommonData.m_iRolerCount);

        int iLastSelectItem = GetLastSelectItem();

        GameObject objGrid = m_objPanel.transform.FindChild("GridRoler").gameObject;
        objGrid.AddComponent<UIDragScrollView>();
        m_oUICenterOnChild = objGrid.AddComponent<UICenterOnChild>();
        CGameDataMgr oGameData = CGameDataMgr.Instance;
        for (int j = 0; j < arrTrs.Length; j++)
        {

            if (arrTrs[j].name.StartsWith("item"))
            {
                // Item names are 1-based: item3 fills slot 2.
                int index = ConvertType.ToInt(arrTrs[j].name.Substring(4)) - 1;

                if (!oGameData.IsFinishTutorial())
                {
                    // Until the tutorial is finished, item colliders are disabled so the items
                    // cannot be clicked.
                    arrTrs[j].GetComponent<Collider>().enabled = false;
                }
                arrTrs[j].gameObject.AddComponent<UICenterOnClick>();
                arrTrs[j].gameObject.AddComponent<UIDragScrollView>();

                m_arrSpriteSelectFlag[index] = arrTrs[j].FindChild("SpriteEquippedFlag").GetComponent<UISprite>();
                m_arrSpriteSelectFlag[index].enabled = false;
                if (index == iLastSelectItem)
                {
                    m_objCurCenterObject = arrTrs[j].gameObject;
                    m_oUICenterOnChild.CenterOn(arrTrs[j]);

                    m_objCurCenterObject.transform.localScale = new Vector3(m_fHighlightScale, m_fHighlightScale, m_fHighlightScale);
                }
                else
                {
                    arrTrs[j].localScale = new Vector3(m_fNormalScale, m_fNormalScale, m_fNormalScale);
                }

                m_arrSprite[index] = arrTrs[j];
            }
        }

        SetUICenterData(finished);

        AddParent(trsPanelParent);

        ShowSelectedFlag();
    }
    public override void ShowSelectedFlag()
    {
        if (UIRolerMgr.g_bSelectedRoler)
        {
            ShowSelectedFlag(UIRolerMgr.g_iSelectRolerIndex);
        }
    }
    protected override int GetLastSelectItem()
    {
        // With no roler manager set, the first item is selected by default.
        if (null == m_oRolerMgr)
        {
            return 0;
        }

        return m_oRolerMgr.CurSelectRoler;
    }
    public override void ShiftDisplay(int itemId)
    {
        ShiftDisplayRoler(itemId);
    }

    void ShiftDisplayRoler(int itemId)
    {
        UIRolerMgr mgr = UIRolerMgr.Instance;

        int id = itemId - 1;

        mgr.CurSelectRoler = id;
        mgr.ShowCurSelectRoler();
    }

    // Roler comand
    public override void OnBtnDrag(Vector2 delta)
    {
        UIRolerMgr mgr = UIRolerMgr.Instance;

        // Halving the delta and scaling it by Time.deltaTime ties the drag amount to frame time;
        // e.g. 40 at 0.02 s gives 0.4.
        mgr.DragCurRoler(delta.x / 2 * Time.deltaTime);
    }
}
