/// <summary>
/// Screens that host a video-ad button, valued 0 to 4, with eu_default at 5.
/// </summary>
public enum EuVideoAdBtnUI
{
    eu_coin_currency_ui = 0,

    eu_diamond_currency_ui,

    eu_free_revive_ui,

    eu_select_level_ui,

    eu_store_ui,

    eu_default
}
