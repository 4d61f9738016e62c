/// <summary>
/// What the tutorial waits for inside the current step; None: nothing pending.
/// </summary>
public enum EuTutorialStepTask
{
	None,
}
