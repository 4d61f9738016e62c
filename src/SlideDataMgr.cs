/*
 * Holds SlideData entries in insertion order and returns them by position, alongside four display
 * values for the UI. Only stability is transformed when it is written.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideDataMgr {

	List<SlideData> listData;
	
	CameraData m_oCameraData;

	int m_iUIDisplayMaxSpeed;

	float m_fUIDisplayMaxRotateSpeed;

	float m_fUIDisplayAccelerationSpeed;

	int m_iUIDisplayStability;

	public int UIDisplayMaxSpeed {
		get {
			return m_iUIDisplayMaxSpeed;		
		}set {
			m_iUIDisplayMaxSpeed = value;
		}
	}
	
	public float UIDisplayMaxRotateSpeed {
		get {
			return m_fUIDisplayMaxRotateSpeed;		
		}set {
			m_fUIDisplayMaxRotateSpeed = value;
		}
	}

	public float UIDisplayAccelerationSpeed {
		get {
			return m_fUIDisplayAccelerationSpeed;		
		}set {
			m_fUIDisplayAccelerationSpeed = value;
		}
	}

	public int UIDisplayStability {
		get {
			return m_iUIDisplayStability;		
		}set {
			// Always stored as non-positive: setting 7 or -7 both store -7.
			m_iUIDisplayStability = -Mathf.Abs(value);
		}
	}


	public SlideDataMgr(){
		listData = new List<SlideData> ();
	}

	public void AddData(SlideData slideData) {
		listData.Add (slideData);
	}

	public SlideData GetData(int index) {
		// Index -1 means no entry and returns null, as does any index at or past Count.
		if (index == -1 || index >= listData.Count) {
			return null;
		}
		return listData [index];
	}


}
