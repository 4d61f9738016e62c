/// <summary>
/// Values follow declaration order from 0; the name keeps its spelling as written.
/// </summary>
public enum EuGalacierElem
{
    eu_galacier_rock,

    eu_galacier_tree,
}
