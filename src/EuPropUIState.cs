/// <summary>
/// Display states for a prop's UI element, valued 0 to 3.
/// </summary>
public enum EuPropUIState
{
    eu_active,
    eu_inactive,
    eu_show,
    eu_back,
}
