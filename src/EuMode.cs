/// <summary>
/// Two play modes: enum_mode_unend is 0 and enum_mode_level is 1.
/// </summary>
public enum EuMode
{
	enum_mode_unend,
	enum_mode_level,
}
