/*
 * Rating dialog that binds its two child buttons to sign codes 3304 and 3305 in Awake. The yes
 * button opens platform rating and then closes the dialog. The no button and the Android escape
 * key only close it, and all three close through OnBack.
 */
using UnityEngine;

public class RateUI : UILogic {
    void Awake() {
        m_euUIType = EuUIType.enum_rate_ui;
        m_euBackUI = EuUIType.enum_end_ui;
        Transform trsRoot = transform.GetComponentInChildren<Transform>();
        foreach (Transform child in trsRoot) {
            GameObject goChild = child.gameObject;
            switch (child.name) {
                case "BtnYes": Init(goChild, 3304, true); break;
                case "BtnNo": Init(goChild, 3305, true); break;
                default: break;
            }
        }
    }

    void Update() {
        if (InputAndroidEscape()) {
            OnBack();
        }
    }

    /// <summary>
    /// other region: back.
    /// </summary>
    void OnBack() {
        TweenScale ts = transform.GetComponent<TweenScale>();
        // Teardown runs only when the reverse scale tween finishes, so hiding this UI, restoring
        // the back screen as top and the tutorial delay all follow the shrink animation.
        ts.SetOnFinished(delegate() {
            UIMgr.Instance.InactiveRateUI();
            UIMgr.Instance.m_euTopUI = BackUI;
            EndUI.Instance.DelayShowTutorial();
        });
        ts.PlayReverse();
    }

    public override void OnBtnClick(BaseButton obj) {
        switch (obj.iSign) {
            case 3304:
                Platform.Rating();
                OnBack();
                break;
            case 3305: OnBack(); break;
            default: break;
        }
    }
}
