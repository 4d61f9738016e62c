/// <summary>
/// Death causes valued 0 to 2 in declaration order.
/// </summary>
public enum EuDieType
{
	eu_sliding_out_pipe,
	eu_collide_obstacle,
	eu_qte_fail,
}
