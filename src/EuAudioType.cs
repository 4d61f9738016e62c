/// <summary>
/// Names each sound the game can play, from background tracks to pickups, UI effects and combo
/// cues. Values run with no gaps from 0 for eu_main_background to 43 for eu_pick_debris, so they
/// can index a list of clips kept in declaration order. Inserting a member shifts every later
/// value.
/// </summary>
public enum EuAudioType
{
    eu_main_background = 0,
    eu_button,
    eu_city_background,
    eu_forest_background,
    eu_egypt_background,
    eu_glacier_background,
    eu_magnet,
    eu_shield,
    eu_acc,
    eu_pick_coin,
    eu_bucket,
    eu_pick_diamonds,
    eu_buff,
    eu_debuff,
    eu_shark,
    eu_fall_water,
    eu_failed,
    eu_success,
    eu_getstar,
    eu_obstacle,
    eu_get_coin,
    eu_get_diamonds,
    eu_tag,
    eu_change,
    eu_equip,
    eu_purchase,
    eu_level_up,
    eu_counting,
    eu_mask,
    eu_pillar,
    eu_spear,
    eu_snake,
    eu_purchase_diamond,
    eu_loop_pillar,
    eu_door,
    eu_countdown,
    eu_countdown_go,
    eu_combo_1,
    eu_combo_2,
    eu_combo_3,
    eu_enter_water,
    eu_ui_new,
    eu_ui_failed_stamp,
    eu_pick_debris,
}
