/// <summary>
/// Six list position flags, left, mid and right plus three other- variants, valued 0 to 5.
/// </summary>
public enum EuListFlag
{
    eu_list_left,

    eu_list_mid,

    eu_list_right,

    eu_list_otherleft,

    eu_list_othermid,

    eu_list_otherright,
}
