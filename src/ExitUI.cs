using UnityEngine;

/// <summary>
/// The exit dialog over the title: OK quits the game; cancel or back hands the top to BackUI.
/// </summary>
public class ExitUI : UILogic {

	void Awake()
	{
		m_euUIType = EuUIType.enum_exit_ui;
		m_euBackUI = EuUIType.enum_first_ui;
		Init(transform.FindChild("BtnOK").gameObject, 3500, true);
		Init(transform.FindChild("BtnCancel").gameObject, 3501, true);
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
		switch (obj.iSign) {
			case 3500:
				Application.Quit();
				break;
			case 3501:
				CloseToBackUI();
				break;
		}
	}
}
