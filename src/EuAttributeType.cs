/// <summary>
/// Attribute kinds; eu_none is 0, the default of an unset field.
/// </summary>
public enum EuAttributeType
{
    eu_none,
    eu_free_revive,
    eu_reduce_slow_down_effect_to,
    eu_scores,
    eu_gems_occurrence,
    eu_reduce_all_native_effect_to,
}
