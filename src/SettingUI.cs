using UnityEngine;

/// <summary>
/// Settings: opens the credits; back hands the top to BackUI.
/// </summary>
public class SettingUI : UILogic {
	private static SettingUI m_oInstance;

	public static SettingUI Instance
	{
		get { return m_oInstance; }
	}

	void Awake()
	{
		m_oInstance = this;
		m_euUIType = EuUIType.enum_setting_ui;
		Init(transform.FindChild("BtnCredits").gameObject, 2700, true);
		Init(transform.FindChild("BtnBack").gameObject, 2701, true);
	}

	void Update()
	{
		if (InputAndroidEscape()) {
			CloseToBackUI();
		}
	}

	public override void OnBtnClick(BaseButton obj)
	{
		PlayAudio(EuAudioType.eu_button);
		// The credits lie over this screen while open.
		if (UIMgr.Instance.m_euTopUI != m_euUIType) {
			return;
		}

		switch (obj.iSign) {
			case 2700:
				UIMgr.Instance.ActiveCreditsUI();
				break;
			case 2701:
				CloseToBackUI();
				break;
		}
	}
}
