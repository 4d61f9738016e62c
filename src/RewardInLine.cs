/*
 * Runs a daily chain of five timed coin rewards, each unlocked after 300 seconds and paying 50 up
 * to 200 coins. The step index and the time already spent on the current step are stored in
 * CGameDataMgr, so a new instance resumes the countdown where it stopped. ShowRemainTime is polled
 * for an mm:ss string; when the step's time runs out it marks the reward ready. GainReward then
 * pays the coins, restarts the timer and advances a step, hiding the reward button after the last
 * one.
 */
using UnityEngine;

public class RewardInLine
{

		int[] arrStepReward = new int[]{ 50, 80, 120, 150, 200 };
		int[] arrStepTime = new int[]{ 300, 300, 300, 300, 300 };
		CGameDataMgr m_oGameData;
		int m_iCurStepIndex;
		bool m_bGain;
        GameObject m_objRewardInLineHint;
        float m_fBeginTime;

		public RewardInLine (CGameDataMgr gameData)
		{
				m_oGameData = gameData;
				// Backdating the start by the saved elapsed time resumes a partly run step; e.g.
				// 120 s saved leaves 180 s to go.
				m_fBeginTime = Time.time - m_oGameData.PassTimeStep;
				m_iCurStepIndex = m_oGameData.TodayRewardInlineGainStep;
				m_bGain = false;
                CheckIsShowRewardIcon();
		}

        public void InitHint(GameObject hint)
        {
            m_objRewardInLineHint = hint;
            // Must run before GainReward, ShowRemainTime, SetGainReady or RefreshHint, since they
            // all use this hint object.
            m_objRewardInLineHint.SetActiveRecursively(false);
            CheckIsShowRewardIcon();
        }

		public bool IsGainReward {
				get {
						return m_bGain;
				}
		}

        void CheckIsShowRewardIcon()
        {
            if (m_iCurStepIndex >= arrStepReward.Length)
            {
                if(null != SelectLevelUI.Instance)
                    SelectLevelUI.Instance.HideRewardInLineBtn();
            }
        }

		public void GainReward ()
		{
				if (m_iCurStepIndex >= arrStepReward.Length) {
						return;
				}
				m_bGain = false;
				m_fBeginTime = Time.time;
				m_oGameData.PassTimeStep = 0;
				m_oGameData.AddCoinCount (arrStepReward [m_iCurStepIndex]);
				PlayerPrefs.Save ();
				m_iCurStepIndex ++;
				m_oGameData.TodayRewardInlineGainStep = m_iCurStepIndex;
                m_objRewardInLineHint.SetActiveRecursively(false);

				if (m_iCurStepIndex >= arrStepReward.Length) {
						SelectLevelUI.Instance.HideRewardInLineBtn ();
				}
		}

		public string ShowRemainTime ()
		{
				if (m_iCurStepIndex >= arrStepReward.Length) {
						return string.Empty;
				}

				if (m_bGain) {
						return string.Format ("{0}", arrStepReward [m_iCurStepIndex]);
				}

				float passTime = Time.time - m_fBeginTime;
				m_oGameData.PassTimeStep = passTime;

				// Fractional seconds are truncated: 300 minus 59.7 is 240.3, which becomes 240 and
				// shows as 04:00.
				int remain = (int)(arrStepTime [m_iCurStepIndex] - passTime);
				if (remain <= 0) {
						//调整
						// A step that ran out before this poll shows 00:00, not a negative time.
						remain = 0;
                        m_objRewardInLineHint.SetActiveRecursively(true);
						m_oGameData.PassTimeStep = arrStepTime [m_iCurStepIndex];
						SetGainReady ();
						SelectLevelUI.Instance.SetRewardInlineIcon ();
				}

				return FormatRemainTime (remain);
		}
		
		private string FormatRemainTime (int sec)
		{
				int min = sec / 60;
				int s = sec % 60;

				// Splitting each field into digits zero-pads it, e.g. 245 s gives 04:05.
				return string.Format ("{0}{1}:{2}{3}", min / 10, min % 10, s / 10, s % 10);
		}

		public void SetGainReady ()
		{
			
				m_bGain = true;
                m_objRewardInLineHint.SetActiveRecursively(true);
		}

        public void RefreshHint()
        {
            if(m_bGain)
                m_objRewardInLineHint.SetActiveRecursively(true);
        }
}
