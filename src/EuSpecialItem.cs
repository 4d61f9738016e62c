/// <summary>
/// 枚举特殊关卡的类型，不同的类型可影响显示
/// </summary>
public enum EuSpecialItem
{
    /// <summary>
    /// eu_coin_item is 0, the default value.
    /// </summary>
    eu_coin_item,
    eu_gem_item,
}
