/*
 * Builds the carrier selection strip in the shop from a prefab and passes the player's drag and
 * selection gestures to UIRolerMgr. The constructor walks every child transform named "item<n>".
 * It turns each one into a clickable, draggable entry with its equipped flag hidden. The entry for
 * the last selected carrier is centred and enlarged, and every other entry is set to normal scale.
 * When an item is centred, ShiftDisplay swaps the displayed carrier and restarts its particles.
 * OnBtnDrag rotates or moves the current carrier by a frame-scaled amount.
 */
using UnityEngine;

//载具选择面板
class CarrierPanel : SelectPanel
{
    public CarrierPanel(Transform trsPanelParent , SpringPanel.OnFinished finished) : base(1f , 0.7f)
    {
        m_objPanel = Object.Instantiate(Resources.Load("UI/PanelCarriersInShop" , typeof(GameObject))) as GameObject;   

        m_arrSprite = new Transform[CommonData.m_iCarrierCount];
        // Falls back to carrier 0 when there is no m_oRolerMgr.
        int curCarrierIndex = GetLastSelectItem();

        Init(CommonData.m_iCarrierCount);
        //初始化旗子
        Transform[] transformCarrier = m_objPanel.transform.GetComponentsInChildren<Transform>();
        GameObject carrierWidget = m_objPanel.transform.FindChild("GridCarrier").gameObject;
        carrierWidget.AddComponent<UIDragScrollView>();
        m_oUICenterOnChild = carrierWidget.AddComponent<UICenterOnChild>();
        CGameDataMgr dataMgr = CGameDataMgr.Instance;
        for (int i = 0; i < transformCarrier.Length; i++)
        {
            if (transformCarrier[i].name.StartsWith("item"))//载具的图片
            {
                // Item names are 1-based and arrays are 0-based, so "item3" gives Substring(4) =
                // "3" and then index 2.
                int itemId =  ConvertType.ToInt(transformCarrier[i].name.Substring(4)) - 1;

                //教程触发
                if (!dataMgr.IsFinishTutorial())
                {
                    // Until the tutorial is finished, carriers cannot be clicked, but they can
                    // still be dragged.
                    transformCarrier[i].GetComponent<Collider>().enabled = false;
                }
                transformCarrier[i].gameObject.AddComponent<UICenterOnClick>();
                transformCarrier[i].gameObject.AddComponent<UIDragScrollView>();
                
                m_arrSpriteSelectFlag[itemId] = transformCarrier[i].FindChild("SpriteEquippedFlag").GetComponent<UISprite>();
                m_arrSpriteSelectFlag[itemId].enabled = false;
                if (itemId == curCarrierIndex)
                {
                    // The starting selection is remembered, centred at once, and given the
                    // highlight scale.
                    m_objCurCenterObject = transformCarrier[i].gameObject;
                    m_oUICenterOnChild.CenterOn(transformCarrier[i]);
                    m_objCurCenterObject.transform.localScale = new Vector3(m_fHighlightScale , m_fHighlightScale , m_fHighlightScale);
                }
                else
                {
                    transformCarrier[i].localScale = new Vector3(m_fNormalScale , m_fNormalScale , m_fNormalScale);
                }
                m_arrSprite[itemId] = transformCarrier[i];
            }
        }
        SetUICenterData(finished);

        AddParent(trsPanelParent);


        ShowSelectedFlag();
    }

    public override void ShowSelectedFlag()
    {
        // The equipped flag stays hidden until a vehicle has been chosen at least once.
        if (UIRolerMgr.g_bSelectedVehicle==true)
        {
            ShowSelectedFlag(UIRolerMgr.g_iSelectVehicleIndex);
        }
    }

    /// <summary>
    /// 面板初始化需要的参数
    /// </summary>
    protected override int GetLastSelectItem()
    {
        if (m_oRolerMgr == null)
            return 0;
        return m_oRolerMgr.CurSelectCarrier;
    }

    #region delegate interface

    public override void OnBtnDrag(Vector2 delta)
    {
        UIRolerMgr rolerMgr = UIRolerMgr.Instance;
        // The horizontal drag is halved and scaled by frame time, so delta.x = 100 at 0.02 s
        // passes 1.
        rolerMgr.DragCurCarrier(delta.x / 2f * Time.deltaTime);
    }

    //切换选中载具
    public override void ShiftDisplay(int itemId)
    {
        UIRolerMgr rolerMgr = UIRolerMgr.Instance;
        // This itemId is 1-based, so it is shifted to the 0-based carrier index. Particles are
        // stopped before the new carrier is shown, then replayed.
        int carrierIndex = itemId - 1;
        rolerMgr.CurSelectCarrier = carrierIndex;
        rolerMgr.StopDisplayParticle();
        rolerMgr.ShowCurSelectCarrier();
        rolerMgr.PlayDisplayParticle(true);
    }


    #endregion

}
