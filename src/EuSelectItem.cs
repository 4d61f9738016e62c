/// <summary>
/// Selectable item categories valued 0 to 3.
/// </summary>
public enum EuSelectItem
{
    enum_select_roler,

    enum_select_carrier,

    enum_select_ornament,

    enum_select_buy_coin_dimaond,
}
