/// <summary>
/// Achievement goal kinds numbered from 1, so eu_get_n_diamonds is 2 and eu_finish_all_ice_levels
/// is 26. The blank line does not break the count, so eu_collect_n_stars is 27 and
/// eu_get_n_diamonds_in_any_level is 31. No member has the value 0, so an unset field of this type
/// matches no named goal.
/// </summary>
public enum EuAchieveTask
{
    eu_get_n_coins = 1,
    eu_get_n_diamonds,
    eu_reach_n_scores,
    eu_slide_n_meters,
    eu_died_n_times,
    eu_revive_n_times,
    eu_collect_n_characters,
    eu_get_refrigerator,
    eu_collect_n_vehicles,
    eu_collect_n_ornaments,
    eu_use_n_tools,
    eu_upgrade_acc_to_max,
    eu_upgrade_magnet_to_max,
    eu_upgrade_shield_to_max,
    eu_upgrade_a_vehicle_to_max,
    eu_upgrade_all_vehicle_to_max,
    eu_upgrade_a_ornament_to_max,
    eu_upgrade_all_ornament_to_max,
    eu_finish_n_city_levels,
    eu_finish_all_city_levels,
    eu_finish_n_forest_levels,
    eu_finish_all_forest_levels,
    eu_finish_n_egypt_levels,
    eu_finish_all_egypt_levels,
    eu_finish_n_ice_levels,
    eu_finish_all_ice_levels,

    eu_collect_n_stars,
    eu_finish_n_games,
    eu_collect_all_coin_in_any_level,
    eu_finish_level_without_coin,
    eu_get_n_diamonds_in_any_level,
}
