/// <summary>
/// Glacier elements: eu_galacier_rock is 0 and eu_galacier_tree is 1.
/// </summary>
public enum EuGalacierElem
{
    eu_galacier_rock,

    eu_galacier_tree,
}
