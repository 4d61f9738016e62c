/*
 * A selection screen for character, carrier, decoration, scene and level, plus two start buttons.
 * Awake matches its direct children by name, registers every scroll-view item as a button with an
 * id from a range reserved for its list, and fills the labels from the current picks. OnBtnClick
 * maps a clicked id back to its range and an index, then updates the label and the static pick, or
 * sets the level type and loads the game scene. The picks are static, so they outlast this object,
 * and Awake shows them again when the screen is rebuilt.
 */
using UnityEngine;

public class SelectUI : UILogic {

    private UILabel txtRoler;
    private UILabel txtDecorate;
    private UILabel txtCarrier;
    private UILabel txtLevelNum;
    private UILabel txtScene;
    /// <summary>
    /// Item counts found in Awake; OnBtnClick ignores ids at or beyond them.
    /// </summary>
    private int _iDecorationCount;
    private int _iCarrierCount;
    private int _iRolerCount;
    /// <summary>
    /// Indexed by the picks, so each array must be at least as long as its list's item count, or
    /// Awake and OnBtnClick index out of range.
    /// </summary>
    private string[] rolerName = new string[] { "boy", "girl", "man", "penguin", "refrigerator" };
    private string[] carrierName = new string[] { "null", "swimring", "surfboard", "iron", "fish", "shell", "raft" };
    private string[] decorationName = new string[] { "null", "hair", "sharkFin", "star", "goldBag", "cape", "vane" };
    private string[] sceneName = new string[]{"city", "forest", "palace", "glacier"};
	
    public static int   m_iSelectRolerIndex = 0;
    public static int   m_iSelectDecorationIndex = 0;
    public static int   m_iSelectCarrierIndex = 0;
    public static int   m_iSelectSceneIndex = 0;
    public static int   m_iSelectLevelIndex = 0;
	public GameObject	m_objDataAdjustUI;
	
	void Awake(){
        // Enumerating a Transform yields only its direct children, so nested objects with these
        // names are not matched.
        foreach (Transform child in transform.GetComponentInChildren<Transform>())
        {
            switch (child.name)
            {
                case "RolerScrollView":
                    // Id ranges: role 1000-1009, carrier 1010-1029, decoration 1030-1049, level
                    // 1050-1099, scene 1100 and up. Level and scene counts are not kept;
                    // OnBtnClick caps those lists at 10 and 4 instead.
                    _iRolerCount = InitScrollView(child.gameObject, 1000);
                    break;
                case "DecorateScrollView":
                    _iDecorationCount = InitScrollView(child.gameObject, 1030);
                    break;
                case "CarrierScrollView":
                    _iCarrierCount = InitScrollView(child.gameObject, 1010);
                    break;
                case "txtCarrier":
                    txtCarrier = child.GetComponent<UILabel>();
                    break;
                case "txtDecorate":
                    txtDecorate = child.GetComponent<UILabel>();
                    break;
                case "txtRoler":
                    txtRoler = child.GetComponent<UILabel>();
                    break;
                case "BtnStart":
                    Init(child.gameObject, 100, true);
                    break;
                case "LevelScrollView":
                    InitScrollView(child.gameObject, 1050);
                    break;
                case "SceneScrollView":
                    InitScrollView(child.gameObject, 1100);
                    break;
                case "txtLevelNum":
                    txtLevelNum = child.GetComponent<UILabel>();
                    break;
                case "txtScene":
                    txtScene = child.GetComponent<UILabel>();
                    break;
                case "BtnEndless":
                    Init(child.gameObject, 101, true);
                    break;
            }
        }
        // Each label child must exist by these exact names, or these lines throw.
        txtCarrier.text = carrierName[m_iSelectCarrierIndex];
        txtRoler.text = rolerName[m_iSelectRolerIndex];
        txtDecorate.text = decorationName[m_iSelectDecorationIndex];
        txtScene.text = sceneName[m_iSelectSceneIndex];
        txtLevelNum.text = (m_iSelectLevelIndex + 1).ToString();
	}
    private int InitScrollView(GameObject scrollView, int beginIndex)
    {
        // Items must sit under a child named "Grid", each with a UIDragScrollView and a name whose
        // text after the first six characters is a one-based number.
        Transform grid = scrollView.transform.FindChild("Grid");
        int count = 0;
        foreach (Transform child in grid.GetComponentInChildren<Transform>())
        {
            // Points the item's drag at the list's UIScrollView, so dragging an item scrolls the
            // list.
            child.GetComponent<UIDragScrollView>().scrollView = scrollView.GetComponent<UIScrollView>();
            // The number after the first six characters is one-based. A trailing "3" gives index
            // 2, so a carrier item gets id 1012.
            int index = ConvertType.ToInt(child.name.Substring(6, child.name.Length - 6)) - 1;
            Init(child.gameObject, beginIndex + index, false);
            count++;
        }
        return count;
    }
	void Start () {
		
	}
	void Update () {
	}
	public override void OnBtnTouch(BaseButton obj) { }
    public override void OnBtnPress(BaseButton obj) { }
	public override void OnBtnClick(BaseButton obj){
        //点击开始游戏
        if (obj.iSign == 100)
        {
            // Scene 2 with level index 4 gives id 24. Level indices stay below 10, so each scene
            // owns its own block of ten ids.
            GameMgr.g_euLevelType = EuLevelType.eu_normal_level;
            // The level id the game reads goes with the picked scene and level
            UIMgr.Instance.SetSelectLevelData(m_iSelectSceneIndex * 10 + m_iSelectLevelIndex);
            gameObject.SetActiveRecursively(false);
            Application.LoadLevel(CommonData.GAME_SCENE_NAME);
        }
        else if (obj.iSign == 101)
        {
            // Endless mode sends no level data, so the scene and level picks do not affect it.
            GameMgr.g_euLevelType = EuLevelType.eu_endless_level;
            gameObject.SetActiveRecursively(false);
            Application.LoadLevel(CommonData.GAME_SCENE_NAME);
        }
        //换人物
        else if (obj.iSign >= 1000 && obj.iSign < 1010)
        {
            int index = obj.iSign - 1000;
            // Skips ids that no counted item could produce.
            if (index >= _iRolerCount)
                return;
            txtRoler.text = rolerName[index];
            m_iSelectRolerIndex = index;
        }
        //换载具
        else if (obj.iSign >= 1010 && obj.iSign < 1030)
        {
            int index = obj.iSign - 1010;
            if (index >= _iCarrierCount)
                return;
            txtCarrier.text = carrierName[index];
            m_iSelectCarrierIndex = index;
        }
        //换装饰
        else if (obj.iSign >= 1030 && obj.iSign < 1050)
        {
            int index = obj.iSign - 1030;
            if (index >= _iDecorationCount)
                return;
            txtDecorate.text = decorationName[index];
            m_iSelectDecorationIndex = index;
        }
        //选择关卡(Level)
        else if (obj.iSign >= 1050 && obj.iSign < 1100)
        {
            int index = obj.iSign - 1050;
            // The cap of 10 keeps the level within its scene's block of ten ids. The label shows
            // the level one-based.
            if (index < 10)
            {
                m_iSelectLevelIndex = index;
                index++;
                txtLevelNum.text = index.ToString();
            }
        }
        //选择场景
        else if (obj.iSign >= 1100)
        {
            int index = obj.iSign - 1100;
            // The cap of 4 matches the length of sceneName.
            if (index < 4)
            {
                txtScene.text = sceneName[index];
                m_iSelectSceneIndex = index;
            }
        }
	}
	public override void OnBtnLeave(BaseButton obj) { }
    
}
