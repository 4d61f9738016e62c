/// <summary>
/// Reward kinds valued 0 to 3: coins, gems, gold bag and king.
/// </summary>
public enum EuRewardType
{
    eu_coins,

    eu_gems,

    eu_gold_bag,

    eu_king,
}
