/// <summary>
/// UI screen kinds valued 0 to 27 in declaration order, from enum_loading_ui to
/// enum_vr_no_support_hint_ui; eunm_revive_ui is 14.
/// </summary>
public enum EuUIType
{
	enum_loading_ui,
	enum_first_ui,
	enum_setting_ui,
	enum_credits_ui,
	enum_select_level,
	enum_entry_level,
    enum_level_info,
    enum_shop_currency,
    enum_shop_not_currency,
    enum_achieve, 
    enum_sign,
    enum_energy_ui,
    enum_daily_bonus,
    enum_unlock_level_ui,
	eunm_revive_ui,
	enum_pause_ui,
	enum_end_ui,
	enum_control_ui,
    enum_special_level_ui,
    enum_offer_time_ui,
	enum_endless_enter_ui,
	enum_endless_end_ui,
	enum_exit_ui,
	enum_rate_ui,
	enum_energy_hint_ui,
	enum_video_ad_reward_ui,
	enum_vr_mode_ui,
	enum_vr_no_support_hint_ui
}
