/// <summary>
/// Twenty-one ornaments in seven groups of three tiers, valued 0 to 20. eu_ornment_none is 21, so
/// an unset field holds eu_wing_1 rather than none.
/// </summary>
public enum EuOrnament
{
    eu_wing_1,

    eu_wing_2,

    eu_wing_3,

    eu_shark_fin_1,

    eu_shark_fin_2,

    eu_shark_fin_3,

    eu_feets_1,

    eu_feets_2,

    eu_feets_3,

    eu_gold_bag_1,

    eu_gold_bag_2,

    eu_gold_bag_3,

    eu_magic_cloak_1,

    eu_magic_cloak_2,

    eu_magic_cloak_3,

    eu_hat_1,

    eu_hat_2,

    eu_hat_3,
        
    eu_hair_1,

    eu_hair_2,

    eu_hair_3,

    eu_ornment_none,

}
