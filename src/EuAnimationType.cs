/// <summary>
/// Character animation states; anim_idle is 0 and anim_default, declared last, is 13.
/// </summary>
public enum EuAnimationType
{
    anim_idle,
    anim_to_left,
    anim_back_left,
    anim_to_right,
    anim_back_right,
    anim_swim,
    anim_run,
    anim_sit,
    anim_fall,
    anim_hypsokinesis,
    anim_fly,
    anim_fly_end,
    anim_fly_2,
    anim_default,
}
