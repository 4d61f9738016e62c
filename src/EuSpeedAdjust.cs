/// <summary>
/// Speed change direction: increase is 0, decrease is 1 and normal is 2.
/// </summary>
public enum EuSpeedAdjust
{
	enum_adjust_increase, 
	enum_adjust_decrease, 
	enum_adjust_normal
}
