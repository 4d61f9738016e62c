/// <summary>
/// Level task kinds numbered from 1, so eu_task_no_revive is 12 and 0 names no member.
/// </summary>
public enum EuTaskType
{
	eu_task_arrive_terminal = 1,
	eu_task_finish_level_in_time,
	eu_task_use_acc,
	eu_task_use_magnet,
	eu_task_use_shield,
	eu_task_achieve_score,
	eu_task_acieve_combo,
	eu_task_use_roler,
	eu_task_finish_level_with_ornament,
	eu_task_finish_coin_count,
	eu_task_block_obstacle,
	eu_task_no_revive,
}
