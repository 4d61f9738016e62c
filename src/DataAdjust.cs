/*
 * Debug panel for tuning per-character movement values. InitBaseData loads one of five hard-coded
 * presets into static fields, and it skips the reload when the same index is chosen twice in a
 * row. InitContent wires buttons and labels by child name. Clicking a value label highlights it
 * and records its sign; the add and subtract buttons then step that value by one (0.1 for the time
 * factor) and refresh the labels. The back button returns to the selection panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataAdjust : UILogic {
	/// <summary>
	/// Indexed by SelectUI.m_iSelectRolerIndex in ShowValue, so that index must stay within 0 to 4.
	/// </summary>
	string[] rolerName = new string[5] {"boy", "girl", "man", "penguin", "refrigerator"};
	// Start Controller
	public static int iMinSpeed;
	public static int iNormalSpeed;
	public static int iMaxSpeed;
	public static float fRotateMinForce;
	public static float fRotateMaxForce;
	public static float fRotateTimeFactor;
	public static int iRunAcceleration;
	public static int iInitAcceleration;
	public static int iDownAcceleration;
	/// <summary>
	/// Starts at -1 so the first call with any index loads values. It is also updated for indices
	/// outside 0 to 4, which load nothing.
	/// </summary>
	static int iLastSelectRolerIndex = -1;
	/// <summary>
	/// The argument order differs from the field order: timeFactor comes fourth, before the two
	/// rotate forces.
	/// </summary>
	static void InitValue(int minSpeed, int normalSpeed, int maxSpeed, float timeFactor, float rotateMinForce, float rotateMaxForce, int runAcceleration, int initAcceleration, int downAcce) {
		iMinSpeed = minSpeed;
		iNormalSpeed = normalSpeed;
		iMaxSpeed = maxSpeed;
		fRotateMinForce = rotateMinForce;
		fRotateMaxForce = rotateMaxForce;
		iRunAcceleration = runAcceleration;
		iInitAcceleration = initAcceleration;
		iDownAcceleration = downAcce;
		fRotateTimeFactor = timeFactor;
	}
	public static void InitBaseData(int rolerIndex) {
		if (iLastSelectRolerIndex == rolerIndex) {
			return;
		}
		switch (rolerIndex) {
			case 0:
				// Each preset lists min, normal and max speed, the time factor, rotate min and max
				// force, then run, initial and down acceleration.
				InitValue(20, 25, 45, 2.0f, 20.0f, 40.0f, 15, 20, -10);
				break;
			case 1:
				InitValue(20, 30, 50, 2.0f, 20.0f, 45.0f, 15, 25, -6);
				break;
			case 2:
				InitValue(25, 30, 55, 2.0f, 20.0f, 48.0f, 20, 25, -2);
				break;
			case 3:
				InitValue(30, 40, 60, 2.0f, 20.0f, 55.0f, 20, 30, 0);
				break;
			case 4:
				InitValue(40, 45, 70, 2.0f, 25.0f, 70.0f, 25, 40, 0);
				break;
		}
		iLastSelectRolerIndex = rolerIndex;
	}
	// End Controller

// Start Body ///////////////////////////////////////
	UILabel m_labelName;
	UILabel m_labelMinSpeed;
	UILabel m_labelMaxSpeed;
	UILabel m_labelNormalSpeed;
	UILabel m_labelRotateMinAcce;
	UILabel m_labelRotateMaxAcce;
	UILabel m_labelRotateTimeFactor;
	UILabel m_labelRunAcce;
	UILabel m_labelInitAcce;
	UILabel m_labelDownAcce;

	void InitContent() {
		listUILabelData = new List<UILabel>();
		foreach(Transform tran in gameObject.transform.GetComponentInChildren<Transform>()) {
			switch(tran.name) {
			// The numbers passed to Init match the iSign cases in OnBtnClick: 201 to 204 for
			// buttons and 205 to 213 for value labels. LabelName gets none.
			case "BtnStart":		Init(tran.gameObject, 201, true);		break;
			case "BtnAdd":		Init(tran.gameObject, 202, true);		break;
			case "BtnSub":		Init(tran.gameObject, 203, true);		break;
			case "BtnBack":		Init(tran.gameObject, 204, true);		break;
			case "LabelTimeFactor":		m_labelRotateTimeFactor = tran.GetComponent<UILabel>();		Init(tran.gameObject, 208, true);		break;
			case "LabelRunAce":		m_labelRunAcce = tran.GetComponent<UILabel>();		Init(tran.gameObject, 211, true);		break;
			case "LabelNormalSpeed":		m_labelNormalSpeed = tran.GetComponent<UILabel>();		Init(tran.gameObject, 206, true);		break;
			case "LabelName":		m_labelName = tran.GetComponent<UILabel>();		break;
			case "LabelMinSpeed":		m_labelMinSpeed = tran.GetComponent<UILabel>();		Init(tran.gameObject, 205, true);		break;
			case "LabelMinRotateAce":		m_labelRotateMinAcce = tran.GetComponent<UILabel>();		Init(tran.gameObject, 209, true);		break;
			case "LabelMaxSpeed":		m_labelMaxSpeed = tran.GetComponent<UILabel>();		Init(tran.gameObject, 207, true);		break;
			case "LabelMaxRotateAce":		m_labelRotateMaxAcce = tran.GetComponent<UILabel>();		Init(tran.gameObject, 210, true);		break;
			case "LabelInitAce":		m_labelInitAcce = tran.GetComponent<UILabel>();		Init(tran.gameObject, 212, true);		break;
			case "LabelDownForce":		m_labelDownAcce = tran.GetComponent<UILabel>();		Init(tran.gameObject, 213, true);		break;
			}
		}
		// The labels are added in the order of signs 205 to 213, because OnBtnClick finds a label
		// at sign minus 205. Reordering these adds would highlight the wrong label.
		listUILabelData.Add(m_labelMinSpeed);
		listUILabelData.Add(m_labelNormalSpeed);
		listUILabelData.Add(m_labelMaxSpeed);
		listUILabelData.Add(m_labelRotateTimeFactor);
		listUILabelData.Add(m_labelRotateMinAcce);
		listUILabelData.Add(m_labelRotateMaxAcce);
		listUILabelData.Add(m_labelRunAcce);
		listUILabelData.Add(m_labelInitAcce);
		listUILabelData.Add(m_labelDownAcce);
	}
	
	void Awake() {
		InitContent();
	}
	public void ShowValue() {
		m_labelRotateTimeFactor.text = "RotateTimeFacotr:" + DataAdjust.fRotateTimeFactor.ToString();
		m_labelRunAcce.text = "RunAcceleration:" + DataAdjust.iRunAcceleration.ToString();
		m_labelName.text = "RolerName:" + rolerName[SelectUI.m_iSelectRolerIndex];
		m_labelNormalSpeed.text = "NormalSpeed:" + DataAdjust.iNormalSpeed.ToString();
		m_labelMinSpeed.text = "MinSpeed:" + DataAdjust.iMinSpeed.ToString();
		m_labelRotateMinAcce.text = "RotateMinAcceleration:" + DataAdjust.fRotateMinForce.ToString();
		m_labelMaxSpeed.text = "MaxSpeed:" + DataAdjust.iMaxSpeed.ToString();
		m_labelRotateMaxAcce.text = "RotateMaxAcceleration:" + DataAdjust.fRotateMaxForce.ToString();
		m_labelInitAcce.text = "InitAcceleration:" + DataAdjust.iInitAcceleration.ToString();
		m_labelDownAcce.text = "DownAcceleration:" + DataAdjust.iDownAcceleration.ToString();
	}
	void OnEnable() {
		// Refreshes the labels whenever the panel is shown again, which picks up values changed by
		// InitBaseData meanwhile.
		ShowValue();
	}
	List<UILabel> listUILabelData;
#region UIEvent
	/// <summary>
	/// Static, so the chosen value survives the panel being hidden and shown. It is 0 until a label
	/// is clicked, and ChangeValue then changes nothing.
	/// </summary>
	static int iCurSelectUISign = 0;
	public override void OnBtnClick(BaseButton obj) {
		switch(obj.iSign) {
		case 201:
			break;
		case 202:
			ChangeValue(1);
			break;
		case 203: 
			ChangeValue(-1);
			break;
		case 204:
			// Hides this panel. ShowValue runs again through OnEnable when the panel is shown
			// later.
			objSelectUI.SetActiveRecursively(true);
			this.gameObject.SetActiveRecursively(false);
			break;
		default:
			// Example: clicking the label with sign 209 whitens all nine labels and colors index 4
			// (rotate min) red. Add and subtract then step fRotateMinForce.
			if (obj.iSign >= 205 && obj.iSign <= 213) {
				foreach(UILabel data in listUILabelData) {
						data.color = Color.white;
				}
				listUILabelData[obj.iSign - 205].color = Color.red;
				iCurSelectUISign = obj.iSign;
			}
			break;
		}
	}
	void ChangeValue(int flag) {
		switch (iCurSelectUISign) {
			case 205:
				// flag is +1 for add and -1 for subtract. Values are not clamped, so repeated
				// presses can take a speed below zero.
				iMinSpeed = iMinSpeed + 1 * flag;
				break;
			case 206:
				iNormalSpeed = iNormalSpeed + 1 * flag;
				break;
			case 207:
				iMaxSpeed = iMaxSpeed + 1 * flag;
				break;
			case 208:
				// The time factor steps by 0.1, so 2.0 becomes 2.1 after one add press.
				fRotateTimeFactor = fRotateTimeFactor + 0.1f * flag;
				break;
			case 209:
				fRotateMinForce = fRotateMinForce + 1 * flag;
				break;
			case 210:
				fRotateMaxForce = fRotateMaxForce + 1 * flag;
				break;
			case 211:
				iRunAcceleration = iRunAcceleration + 1 * flag;
				break;
			case 212:
				iInitAcceleration = iInitAcceleration + 1 * flag;
				break;
			case 213:
				iDownAcceleration = iDownAcceleration + 1 * flag;
				break;
		}
		ShowValue();
	}
	public override void OnBtnLeave(BaseButton obj) {
	}
	public override void OnBtnPress(BaseButton obj) {
	}
	public override void OnBtnTouch(BaseButton obj) {
	}
#endregion
	public GameObject objSelectUI;
// End Body  ///////////////////////////////////////
}
