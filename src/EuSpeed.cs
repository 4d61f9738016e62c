/// <summary>
/// Four speed tiers, from eu_speed_slow at 0 to eu_speed_fast at 3.
/// </summary>
public enum EuSpeed
{
	eu_speed_slow,
	eu_speed_normal,
	eu_speed_littlefast,
	eu_speed_fast,
}
