using UnityEngine;

/// <summary>
/// Tells that this device has no VR; OK or back hands the top to BackUI.
/// </summary>
public class VRNoSupportHintUI : UILogic {

	void Awake()
	{
		m_euUIType = EuUIType.enum_vr_no_support_hint_ui;
		m_euBackUI = EuUIType.enum_first_ui;
		Init(transform.FindChild("BtnOK").gameObject, 3600, true);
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
		if (obj.iSign == 3600) {
			CloseToBackUI();
		}
	}
}
