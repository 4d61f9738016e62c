using System;
using UnityEngine;

/// <summary>
/// The player's saved state; saved values live in PlayerPrefs, so they carry over to the next run.
/// </summary>
public class CGameDataMgr
{
	private const string COIN_COUNT = "CoinCount";
	private const string DIAMOND_COUNT = "DiamondCount";
	private const string DEBRIS_COUNT = "DebrisCount";
	private const string GAIN_REWARD_ITEM = "GainRewardItem";	// + tier index
	private const string ORNAMENT_LEVEL = "OrnamentLevel";		// + ornament id
	private const string ROLER_UNLOCK = "RolerUnlock";			// + roler id
	private const string ENTER_MORE_GAME = "EnterMoreGame";
	private const string DOUBLE_COIN = "DoubleCoin";
	private const string REWARD_INLINE_DAY = "RewardInlineDay";
	private const string REWARD_INLINE_STEP = "RewardInlineStep";
	private const string REWARD_INLINE_TIME = "RewardInlineTime";
	private const string ENERGY = "Energy";

	// One energy comes back every ENERGY_RECOVERY_TIME seconds, up to MAX_ENERGY
	private const int MAX_ENERGY = 5;
	private const float ENERGY_RECOVERY_TIME = 300f;

	private static CGameDataMgr m_oInstance;
	public static EuPhoneConfiguration g_euPhoneConfig = EuPhoneConfiguration.eu_config_normal;

	public TutorialControl m_oTutorialControl;
	public EndlessModeData m_oEndlessModeData;
	public int m_iCurVRLevelIndex = 0;

	private int m_iEnergy;
	private float m_fEnergyTime;

	public static CGameDataMgr Instance
	{
		get
		{
			if(m_oInstance == null)
			{
				m_oInstance = new CGameDataMgr();
			}
			return m_oInstance;
		}
	}

	public CGameDataMgr()
	{
		// First-purchase durations, taken from their neighbours: speed up as speed down (5 s),
		// magnet as double coin (5 s), shield as the shark's shield (8 s).
		CommonData.TOOL_TIME_MAGNET = 5f;
		CommonData.TOOL_TIME_SPEEDUP = 5f;
		CommonData.TOOL_TIME_SHIELD = 8f;

		m_oTutorialControl = new TutorialControl();
		m_oEndlessModeData = new EndlessModeData();

		// The online reward starts again from its first step each day
		string strToday = DateTime.Now.ToString("yyyyMMdd");
		if(PlayerPrefs.GetString(REWARD_INLINE_DAY, string.Empty) != strToday)
		{
			PlayerPrefs.SetString(REWARD_INLINE_DAY, strToday);
			PlayerPrefs.SetInt(REWARD_INLINE_STEP, 0);
			PlayerPrefs.SetFloat(REWARD_INLINE_TIME, 0f);
		}

		m_iEnergy = PlayerPrefs.GetInt(ENERGY, MAX_ENERGY);
		m_fEnergyTime = Time.realtimeSinceStartup;
	}

	public bool IsFinishTutorial()
	{
		return m_oTutorialControl.m_euCurTask >= EuTutorialTask.eu_default;
	}

	public bool IsCompleteEnterOnceMoreGame()
	{
		return PlayerPrefs.GetInt(ENTER_MORE_GAME, 0) == 1;
	}

	public void SetEnterMoreGameHint()
	{
		PlayerPrefs.SetInt(ENTER_MORE_GAME, 1);
	}

	public bool IsFirstFollow()
	{
		return CameraFollow.g_bFirstPersonFollow;
	}

	// Set only by a purchase
	public bool IsGainDoubleCoinFlag()
	{
		return PlayerPrefs.GetInt(DOUBLE_COIN, 0) == 1;
	}

	/// <summary>
	/// Called often; refills by the real time passed since the last refill.
	/// </summary>
	public void RecoveryEnergy()
	{
		float fNow = Time.realtimeSinceStartup;
		if(m_iEnergy >= MAX_ENERGY)
		{
			m_fEnergyTime = fNow;
			return;
		}
		int iGain = (int)((fNow - m_fEnergyTime) / ENERGY_RECOVERY_TIME);
		if(iGain > 0)
		{
			m_iEnergy = Mathf.Min(MAX_ENERGY, m_iEnergy + iGain);
			m_fEnergyTime += iGain * ENERGY_RECOVERY_TIME;
			PlayerPrefs.SetInt(ENERGY, m_iEnergy);
		}
	}

	public void AddCoinCount(int count)
	{
		PlayerPrefs.SetInt(COIN_COUNT, PlayerPrefs.GetInt(COIN_COUNT, 0) + count);
	}

	public void AddDiamondCount(int count)
	{
		PlayerPrefs.SetInt(DIAMOND_COUNT, PlayerPrefs.GetInt(DIAMOND_COUNT, 0) + count);
	}

	public int DebrisCount
	{
		get
		{
			return PlayerPrefs.GetInt(DEBRIS_COUNT, 0);
		}
		set
		{
			PlayerPrefs.SetInt(DEBRIS_COUNT, value);
		}
	}

	/// <summary>
	/// The first tier not yet claimed, or the last tier once all are claimed.
	/// </summary>
	public int GetGainRewardIndex()
	{
		int count = m_oEndlessModeData.ItemCount;
		for(int i = 0; i < count; i++)
		{
			if(!IsGainRewardItem(i))
			{
				return i;
			}
		}
		return count - 1;
	}

	public bool IsGainRewardItem(int index)
	{
		return PlayerPrefs.GetInt(GAIN_REWARD_ITEM + index, 0) == 1;
	}

	public void SaveGainFlag(int index)
	{
		PlayerPrefs.SetInt(GAIN_REWARD_ITEM + index, 1);
		PlayerPrefs.Save();
	}

	public int GetOrnamentLevel(int id)
	{
		return PlayerPrefs.GetInt(ORNAMENT_LEVEL + id, 0);
	}

	public void SetOrnamentLevel(int id, int level)
	{
		PlayerPrefs.SetInt(ORNAMENT_LEVEL + id, level);
	}

	// The first roler is unlocked from the start
	public bool IsRolerUnlock(int id)
	{
		return PlayerPrefs.GetInt(ROLER_UNLOCK + id, id == 0 ? 1 : 0) == 1;
	}

	public void UnlockRoler(int id)
	{
		PlayerPrefs.SetInt(ROLER_UNLOCK + id, 1);
	}

	/// <summary>
	/// Seconds already run of the current online reward step.
	/// </summary>
	public float PassTimeStep
	{
		get
		{
			return PlayerPrefs.GetFloat(REWARD_INLINE_TIME, 0f);
		}
		set
		{
			PlayerPrefs.SetFloat(REWARD_INLINE_TIME, value);
		}
	}

	public int TodayRewardInlineGainStep
	{
		get
		{
			return PlayerPrefs.GetInt(REWARD_INLINE_STEP, 0);
		}
		set
		{
			PlayerPrefs.SetInt(REWARD_INLINE_STEP, value);
		}
	}

	public void SaveExitSpecialLevelCoin(int coin, int gems)
	{
		AddCoinCount(coin);
		AddDiamondCount(gems);
		PlayerPrefs.Save();
	}

	public void SaveExitSpecialLevelGems(int coin, int gems)
	{
		SaveExitSpecialLevelCoin(coin, gems);
	}
}
