/// <summary>
/// Rotation states: left is 0, right is 1 and idle is 2.
/// </summary>
public enum EuRotateState
{
	enum_to_left, 
	enum_to_right, 
	enum_to_idle
}
