/// <summary>
/// Vertical direction states; enum_direction_normal is 2, not the default 0.
/// </summary>
public enum EuDirection
{
	enum_direction_up, 
	enum_direction_down, 
	enum_direction_normal
}
