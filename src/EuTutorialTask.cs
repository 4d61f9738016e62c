/// <summary>
/// Tutorial steps in declaration order, from eu_first_ui_start at 0 to eu_play_again at 19, with
/// eu_default at 20. Because the values run in sequence, steps can be compared or advanced as
/// integers.
/// </summary>
public enum EuTutorialTask
{
	eu_first_ui_start,
	eu_select_level_ui_first_level_point,
	eu_normal_level_enter_ui_buy_shield,
	eu_normal_level_enter_ui_next,
	eu_level_info_ui_play,
	eu_to_leftrotate,
	eu_to_rightrotate,
	eu_to_leftavoid,
	eu_use_shield_tool,
	eu_click_endui_ok,
	eu_gain_rewardinline,
	eu_second_level_point,
	eu_entry_level_ui_click_shop,
    eu_shop_ui_click_vehilce_tip,
    eu_shop_ui_buy_vehicle,
    eu_shop_ui_upgrade_vehicle,
    eu_shop_ui_equiped,
	eu_shop_ui_back,
	eu_next_again,
	eu_play_again,
	eu_default,
}
