/// <summary>
/// Single-member enum whose Tutorial value is 0, which is also its default.
/// </summary>
public enum FlurryType
{
	Tutorial = 0
}
