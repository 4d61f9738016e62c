/// <summary>
/// Notification kinds numbered from 1: DailyBonus is 1, HitLogin is 2 and Energy is 3.
/// </summary>
public enum Notification
{
	DailyBonus = 1, 
	HitLogin, 
	Energy, 
}
