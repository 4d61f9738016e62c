/// <summary>
/// Device configuration tiers with the explicit values 0, 1 and 2.
/// </summary>
public enum EuPhoneConfiguration
{
    eu_config_normal = 0,

    eu_config_medium = 1,

    eu_config_smallphone = 2,
}
