/// <summary>
/// Prop kinds valued 0 to 11, from eu_prop_coin to eu_prop_debris, with eu_prop_default at 12.
/// </summary>
public enum EuProp
{
	eu_prop_coin,
	eu_prop_speedup,
	eu_prop_speeddown,
	eu_prop_magnet,
	eu_prop_doublecoin,
	eu_prop_reverse,
	eu_prop_shark,
	eu_prop_shield,
	eu_prop_auto_fly,
	eu_prop_bucket,
	eu_prop_diamond,
    eu_prop_debris,
	eu_prop_default, 
}
