/*
 * Coin pickup that spins every frame, is pulled toward the player's magnet point while the magnet
 * tool is on, and on pickup credits a coin and flies across the screen to a fixed screen position
 * before deactivating. State moves from detect to fly_roler to fly_end. The bBeginLerp flag set in
 * SetCoinFlyFlag gates SmoothMoveToEndPos and stops trigger overlaps from collecting twice. Start
 * disables the component and the visibility callbacks toggle it, so Update runs only while the
 * coin's renderer is in view.
 */
using UnityEngine;

public class CCoin : MonoBehaviour
{

	/// <summary>
	/// Target of the pickup flight in screen coordinates; its z is overwritten on each pickup so
	/// the coin keeps its starting depth from the camera.
	/// </summary>
	private Vector3 vtEndScreenPos;
	private Vector3 vtBeginScreenPos;
	
	private bool bBeginLerp=false;
	private float fLerpPercent=0.0f;
	private enum EuCoinState
	{
		enum_detect,
		enum_fly_roler,
		enum_fly_end,
		enum_end,
	}
	private Vector3 vtFlyDirection;
	private float speed;
	private int step=0;
	private Vector3 tmp= new Vector3();
	private float fFlyEndTime=0.0f;
	private float flySpeed = 65f;
	private EuCoinState state;
	// Use this for initialization
	void Start ()
	{
		vtEndScreenPos = new Vector3(CommonData.COIN_END_POS_X, CommonData.COIN_END_POS_Y, 0f);
		gameObject.isStatic = false; 
		enabled = false;
	}

	void OnBecameVisible()
	{
	    enabled = true;
	}

	void OnBecameInvisible()
	{
	    enabled = false;
	}

	/// <summary>
	/// Also runs when the coin leaves view, because OnBecameInvisible disables the component, so
	/// the coin goes back to detection at normal scale.
	/// </summary>
	void OnDisable()
	{
		state = EuCoinState.enum_detect;
		transform.localScale = Vector3.one;
	}

	// Update is called once per frame
	void Update()
	{
		Rotate();
		switch (state)
		{
			case EuCoinState.enum_detect:
				if ( Player.GetInstance().m_oToolMgr.m_bMagnetActive)
				{
					float fDis = DistanceSquare(transform.position , Player.GetInstance().transform.position);
					// Squared distance, so 100 means within 10 world units of the player.
					if (fDis < 100)
					{
						state = EuCoinState.enum_fly_roler;
					}
				}
				break;
			case EuCoinState.enum_fly_roler:
				// The direction is recomputed each frame because the player keeps moving; speed is
				// flySpeed units per second.
				transform.position += (Player.GetInstance().GetMagnetPos() - transform.position).normalized*flySpeed*Time.deltaTime;
				// A squared distance under 4 means within 2 units of the magnet point, which
				// counts as a pickup.
				if (DistanceSquare(transform.position, Player.GetInstance().GetMagnetPos())<4)
				{
					ColliderCoin();
				}
				break;
			case EuCoinState.enum_fly_end:
				SmoothMoveToEndPos();
				break;
		}
	}

	public void Rotate()
	{
		transform.Rotate(Vector3.up, 160f * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		// Only colliders on layer 14 or with the VR trigger name collect the coin; once a flight
		// has started, bBeginLerp makes further overlaps do nothing.
		if (other.gameObject.layer == 14 || other.name.Equals(CommonData.VR_TRIGGER_NAME))
		{
			if (!bBeginLerp)
			{
				ColliderCoin();
			}
		}
	}
	
	private void ColliderCoin()
	{
		// Outside the running game state the pickup is ignored and the coin stays where it is.
		if (GameMgr.Instance.m_euGameState != EU_GAME_STATE.enum_game_state_running)
			return;
		if ( state == EuCoinState.enum_fly_end)
		    return;
		Player.GetInstance().IncreaseCoin();
		SetCoinFlyFlag();
		GameMgr.Instance.PlayAudio(EuAudioType.eu_pick_coin);
		state = EuCoinState.enum_fly_end;
		// Real time is used, so the flight ends after 0.25 s (0.5 s in VR) even if the time scale
		// changes; the Invoke calls deactivate the coin later as a fallback.
		fFlyEndTime = Time.realtimeSinceStartup + 0.25f;
		if(ShiftSceneMgr.g_bVRMode){
			fFlyEndTime = Time.realtimeSinceStartup + 0.5f;
			Invoke("DisableGameObject", 2);
		}
		else if (CGameDataMgr.Instance.IsFirstFollow())
		{
			Invoke("DisableGameObject", 0.2f);
		}
		else
		{
			Invoke("DisableGameObject", 2);	
		}
	}
	
	private void DisableGameObject()
	{
		transform.localScale = Vector3.one;
		gameObject.SetActiveRecursively(false);
		state = EuCoinState.enum_detect;
		bBeginLerp = false;
	}
	
	private float DistanceSquare(Vector3 PosA, Vector3 PosB)
	{
		return ( PosA.x-PosB.x )*( PosA.x-PosB.x ) + (PosA.y-PosB.y)*(PosA.y-PosB.y) + (PosA.z-PosB.z)*(PosA.z-PosB.z);
	}
	private void SetCoinFlyFlag()
	{
		vtBeginScreenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
		
		// Negative z means the point is behind the camera; flipping it keeps a positive depth for
		// ScreenToWorldPoint.
		if ( vtBeginScreenPos.z < 0)
		{
			vtBeginScreenPos.z *= -1;
		}
		vtEndScreenPos.z = vtBeginScreenPos.z;
		
		bBeginLerp = true;
		fLerpPercent = 0.0f;
	}
	private void SmoothMoveToEndPos()
	{	
		if (!bBeginLerp)
			return;
		// Exponential approach to 1: at 60 fps the factor is 0.25, giving 0.25, 0.44, 0.58 and so
		// on, and 0.99 takes about 16 frames (0.27 s), so the 0.25 s real-time limit usually ends
		// the flight first.
		fLerpPercent = Mathf.Lerp(fLerpPercent, 1, 15.0f * Time.deltaTime);
		
		if ( fLerpPercent > 0.99f  || Time.realtimeSinceStartup > fFlyEndTime)
		{
			bBeginLerp = false;
			fLerpPercent = 1;
			DisableGameObject();
			return;
		}
		// Interpolates in screen space and converts back, so the coin follows a straight on-screen
		// path even while the camera moves.
		Vector3 vtScreenPos = this.vtBeginScreenPos + (this.vtEndScreenPos - this.vtBeginScreenPos)*fLerpPercent;
		this.transform.position = Camera.mainCamera.ScreenToWorldPoint(vtScreenPos);
	}
}
