/// <summary>
/// Cape animation states valued 0 to 3, with eu_default last at 4.
/// </summary>
public enum EuCapeAnim
{
    eu_run,
    eu_sit_from_run,
    eu_trip,
    eu_normal_flutter,
    eu_default,
}
