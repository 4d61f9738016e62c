/*
 * Defines the game's five phase states and a callback type taking an EuAttributeType and a float.
 */
using UnityEngine;

public enum EU_GAME_STATE
{
    enum_game_state_before,//!<游戏没有进行过或者没有场景数据的时候
    enum_game_state_countdown, //!<倒计时
    enum_game_state_running,//!<游戏
    enum_game_state_end,//!<结束
    enum_game_state_pause,//!<关卡暂停
}

public delegate void DGDealAttribute(EuAttributeType euAttribute, float param);
