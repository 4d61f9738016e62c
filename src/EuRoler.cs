/// <summary>
/// Seven roler kinds valued 0 to 6, with eu_roler_refrigerator at 6.
/// </summary>
public enum EuRoler
{
    eu_roler_man,

    eu_roler_boy,

    eu_roler_girl,

    eu_roler_oldman,

    eu_roler_penguin,

    eu_roler_alpaca,

    eu_roler_refrigerator,
}
