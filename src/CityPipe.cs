/// <summary>
/// Obstacle element ids (pool indexes) that ScenePoolMgr treats specially.
/// </summary>
public enum CityPipe
{
	elem_move = 14,
	elem_iceTrigger = 15,
	elem_coconut_cast = 16,
	// ScenePoolMgr.WarningBoardPoolId
	elem_WarnBoard = 17,
	elem_RepeatStart = 18,
}
