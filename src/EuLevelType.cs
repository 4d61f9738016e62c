/// <summary>
/// 枚举关卡的类型
/// </summary>
public enum EuLevelType
{
    /// <summary>
    /// Declared first, so it has the value 0 and is the default of an unset field.
    /// </summary>
    eu_normal_level,
    eu_vr_level,
    eu_special_level_coin,
    eu_special_level_gems,
    eu_endless_level,
}
