public enum EuToSceneType
{
    /// <summary>
    /// eu_start_scene is 0, the default value.
    /// </summary>
    eu_start_scene,

    eu_game_scene,

    /// <summary>
    /// 只有开始切换的时候使用
    /// </summary>
    eu_shift_scene,

    /// <summary>
    /// 只有开始切换的时候使用
    /// </summary>
    eu_vr_scene,
}
