using UnityEngine;

/// <summary>
/// Steps the first-run tutorial through EuTutorialTask and saves the step; eu_default means the
/// tutorial is finished. Like SubTutorial, the step advances at most once per EnableToNextStepTask.
/// </summary>
public class TutorialControl
{
	public EuTutorialTask m_euCurTask;
	public EuTutorialStepTask m_euTutorialNextStep = EuTutorialStepTask.None;

	private bool m_bSetNextFlag = false;

	public TutorialControl()
	{
		m_euCurTask = (EuTutorialTask)PlayerPrefs.GetInt(CommonData.TUTORIAL_STEP, (int)EuTutorialTask.eu_first_ui_start);
	}

	public void EnableToNextStepTask()
	{
		m_bSetNextFlag = true;
	}

	public void SetNextStepTask()
	{
		if(!m_bSetNextFlag)
		{
			return;
		}
		m_bSetNextFlag = false;
		m_euCurTask++;
		PlayerPrefs.SetInt(CommonData.TUTORIAL_STEP, (int)m_euCurTask);
		PlayerPrefs.Save();
	}
}
