using UnityEngine;

//Explain the role of the subdivision module 

public class SubTutorial {

	public static bool g_bGuidInOneLevel = false;//Have to run to detect a Boolean that has come from frame bezier guide 
	public EuTutorialTask m_euNextGuide = EuTutorialTask.eu_to_leftrotate;

	private bool bSetNextFlag = false;
	private SubTutorial()
	{
		// The first creation sets the static flag to true.
		g_bGuidInOneLevel = true;
		m_euNextGuide = EuTutorialTask.eu_to_leftrotate;
	}
	private static SubTutorial _instance = null;
	public static SubTutorial Instance
	{
		get
		{
			//Explain : In order for the student to complete the guidance at the first time what modules prompt interference to help 
			if(CGameDataMgr.Instance.IsFinishTutorial() == false)
			{
				return null;
			}
			if(SelectLevelUI.g_SelectLevelId != 1)
			{
				return null;
			}
			if(_instance == null)
			{
				_instance = new SubTutorial();
			}
			return _instance; 
		}
		set
		{
			// Setting this to null makes the next get create a fresh instance at the first step.
			_instance = value;
		}
	}

	public void SetNextStepTask()
	{
		// The step advances at most once for each EnableSetNextFlag call. Example:
		// eu_to_leftrotate moves to the next enum value, and stepping past the last member gives a
		// value with no name.
		if(bSetNextFlag)
		{
			m_euNextGuide++;
			bSetNextFlag = false;
		}
	}

	public void EnableSetNextFlag()
	{
		if(!bSetNextFlag)
		{
			bSetNextFlag = true;
		}
	}
}
