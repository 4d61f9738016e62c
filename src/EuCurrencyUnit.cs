/// <summary>
/// Currency kinds, with coin at 1 and gems at 2. No member has the value 0.
/// </summary>
public enum EuCurrencyUnit
{
    eu_currency_coin = 1,
    eu_currency_gems,
}
