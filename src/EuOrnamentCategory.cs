/// <summary>
/// Categories 1 to 7 follow the order of EuOrnament's groups, and eu_none is 0.
/// </summary>
public enum EuOrnamentCategory
{
    eu_none,

    eu_demon_wings,

    eu_shark_fin,

    eu_frog_feets,

    eu_gold_bag,

    eu_magic_cloak,

    eu_plumed_hat,

    eu_hair,
}
