using UnityEngine;
using System.Collections;

/// <summary>
/// The main camera: follows the player from behind, backs off when speeding up, closes in when
/// slowed down. During the countdown it holds a wide view, which the run's start eases away.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	private static CameraFollow m_oInstance;
	public static bool g_bFirstPersonFollow = false;
	public static bool g_bGlaxyY = false;

	public bool m_bExistShark = false;
	public bool m_bExistGlider = false;
	// Motion blur of the shark ride
	public float m_fBlurAmount = 0.0f;

	private EuCameraFollowState m_euState;
	private Transform m_trsTarget;
	// x: distance behind the player, y: height above it.
	private Vector2 m_vtOffset;

	public static CameraFollow GetInstance()
	{
		return m_oInstance;
	}

	void Awake()
	{
		m_oInstance = this;
	}

	private Vector2 GetStateOffset(EuCameraFollowState state)
	{
		switch (state)
		{
			case EuCameraFollowState.enum_camera_speedup:
				return new Vector2(11f, 3f);
			case EuCameraFollowState.enum_camera_speeddown:
				return new Vector2(6f, 3f);
			case EuCameraFollowState.enum_camera_default:
				return new Vector2(14f, 6f);
		}
		return new Vector2(8f, 3f);
	}

	void LateUpdate()
	{
		if (m_trsTarget == null)
			return;
		if (g_bFirstPersonFollow)
		{
			transform.position = m_trsTarget.position + m_trsTarget.up * 1.2f;
			transform.rotation = m_trsTarget.rotation;
			return;
		}
		// The countdown's view is left only by the coroutine.
		if (m_euState != EuCameraFollowState.enum_camera_default)
			m_vtOffset = Vector2.Lerp(m_vtOffset, GetStateOffset(m_euState), 3f * Time.deltaTime);
		float fHeight = m_vtOffset.y;
		// Shark and glider ride higher, so the camera rises with them.
		if (m_bExistShark || m_bExistGlider)
			fHeight += 2f;
		transform.position = m_trsTarget.position - m_trsTarget.forward * m_vtOffset.x + Vector3.up * fHeight;
		transform.LookAt(m_trsTarget.position + Vector3.up);
	}

	/// <summary>
	/// Before each countdown: back to the player, effects off, in the countdown's wide view.
	/// </summary>
	public void ResetCameraData()
	{
		StopAllCoroutines();
		m_trsTarget = Player.GetInstance().m_trsfrmRoler;
		m_euState = EuCameraFollowState.enum_camera_default;
		m_vtOffset = GetStateOffset(m_euState);
		m_bExistShark = false;
		m_bExistGlider = false;
		DisableBlur();
		LateUpdate();
	}

	public void ExecuteOffCoroutine()
	{
		StartCoroutine(OffCoroutine());
	}

	// Eases from the countdown's view to the follow view in one second.
	IEnumerator OffCoroutine()
	{
		Vector2 vtFrom = m_vtOffset;
		Vector2 vtTo = GetStateOffset(EuCameraFollowState.enum_camera_normal);
		for (float t = 0; t < 1f; t += Time.deltaTime)
		{
			m_vtOffset = Vector2.Lerp(vtFrom, vtTo, t);
			yield return null;
		}
		if (m_euState == EuCameraFollowState.enum_camera_default)
			m_euState = EuCameraFollowState.enum_camera_normal;
	}

	public void AccCameraEffect()
	{
		m_euState = EuCameraFollowState.enum_camera_speedup;
	}

	public void SlowCameraEffect()
	{
		m_euState = EuCameraFollowState.enum_camera_speeddown;
	}

	public void CameraEffectToNormal()
	{
		m_euState = EuCameraFollowState.enum_camera_normal;
	}

	public void EnableBlur()
	{
		m_fBlurAmount = CommonData.CAMERA_BLUR_MAX_AMOUNT;
	}

	public void DisableBlur()
	{
		m_fBlurAmount = 0.0f;
	}
}
