/*
 * Credits screen. Pressing the OK button (sign 2800) or Android back plays its scale tween in
 * reverse. When the tween finishes, the credits UI is deactivated and the settings screen is
 * recorded as the top UI.
 */
using UnityEngine;

public class CreditsUI : UILogic {
    TweenScale m_oTweenScale;
	void Awake()
	{
        m_euUIType = EuUIType.enum_credits_ui;
        m_oTweenScale = transform.GetComponent<TweenScale>();

        Init(transform.FindChild("BtnOK").gameObject, 2800, true);
	}

	// Use this for initialization
	void Start () 
	{
        
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (InputAndroidEscape())
        {
            OnBack();
        }
	}
    public override void OnBtnClick(BaseButton obj)
    {
        if (obj.iSign == 2800)
        {
            OnBack();
        }
    }
    private void OnBack()
    {

        // The finish callback is registered before the reverse starts, so it runs when the shrink
        // completes.
        m_oTweenScale.SetOnFinished(() =>
        {
            UIMgr uiMgr = UIMgr.Instance;
            uiMgr.InactiveCreditsUI();

            uiMgr.m_euTopUI = EuUIType.enum_setting_ui;
        });

        m_oTweenScale.PlayReverse();
    }
}
