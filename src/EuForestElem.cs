/// <summary>
/// Forest elements numbered from 1, so eu_forest_leaf is 6 and 0 names no member.
/// </summary>
public enum EuForestElem
{
    eu_forest_closetree = 1,

    eu_forest_mediumtree,

    eu_forest_rock,

    eu_forest_deadtree,

    eu_forest_mushroom,

    eu_forest_leaf,
}
