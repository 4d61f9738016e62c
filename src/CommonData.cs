/*
 * Holds game-wide tuning constants, resource paths, sprite and scene names, plus a few values
 * worked out from the screen size and VR mode. The properties read ShiftSceneMgr.g_bVRMode and
 * Unity's Screen size on every access, so they follow the current mode and resolution rather than
 * caching them. Init must run before ScreenScaleX and ScreenScaleY are read; later calls return at
 * once. GetVRModeLevelID turns a position in the VR level order into a level ID.
 */
using UnityEngine;

public class CommonData
{
    public const int QTE_SLIDE_LENGTH = 265;                                 // 游戏中出现 皮划艇道具的滑动距离

    public const float SPEED_UP_LEFT_RIGHT_ROTATE_FACTOR = 0.9f;             // 加速buff 时 滚轮的加速
    public const float SPEED_DOWN_LEFT_RIGHT_ROTATE_FACTOR = 0.7f;            // 减速buff 时 滚轮的减速

    public const int SPEED_UP_BUFF_NORMAL_SPEED = 10;                         // 加速buff 通用速度
    public const int SPEED_UP_BUFF_MAX_SPEED = 10;                           // 加速buff 最大速度
    public const int SPEED_UP_BUFF_MIN_SPEED = 10;
        															// 加速buff 最小速度
    public const int SPEED_DOWN_BUFF_MAX_SPEED = -10;                         // 减速buff 最大速度
    public const int SPEED_DOWN_BUFF_NORMAL_SPEED = -10;                      // 减速buff  通用速度
    public const int SPEED_DOWN_BUFF_MIN_SPEED = -10;                        // 减速buff 最小速度

    public const int SHARK_SLIDE_SPEED = 55;                                 // 鲨鱼剑滑动速度

    public const int FALL_ANGLE = 95;                                        // 下跌 的最小的角度
    public const int UP_ANGLE = 89;                                           // 上升的 最小角度
    public const string START_POINT_CHILD_PIPE = "";                         // 游戏开始时，主管 上的 入口点

    public const float TOOL_TIME_DOUBLECOIN = 5f;                            // 双倍 道具的  生成时间
    public const float TOOL_TIME_SHARK = 8f;                                 // 鲨鱼剑 道具的 生成时间

    public const int RAY_LENGTH = 50;                                        // 定义 射线 长度
    public const int SLIDE_POS_QUEUE_LENGTH = 1;                             // 滑动位置队列的长度
    public const int INVALID_PIPE_ID = 99;                                   // 要计算级联程中接主管的点时需要，标记不连通的主管

    /// <summary>
    /// Also used as the non-VR horizontal fraction in COIN_END_POS_X, so changing it moves that
    /// screen position too.
    /// </summary>
    public const float CAMERA_BLUR_MAX_AMOUNT = 0.8f;

    /// <summary>
    /// VR mode gives 0.55 of the width; otherwise the 0.8 from CAMERA_BLUR_MAX_AMOUNT applies, so a
    /// 1080-pixel-wide screen gives 594 in VR and 864 otherwise.
    /// </summary>
    public static float COIN_END_POS_X
    {
        get
        {
            if (ShiftSceneMgr.g_bVRMode)
            {
                return 0.55f * Screen.width;
            }
            return CAMERA_BLUR_MAX_AMOUNT * Screen.width;
        }
    }

    /// <summary>
    /// Same pattern as the X value: on a 1920-pixel-tall screen this gives 1190.4 in VR mode and
    /// 1881.6 otherwise.
    /// </summary>
    public static float COIN_END_POS_Y
    {
        get
        {
            if (ShiftSceneMgr.g_bVRMode)
            {
                return 0.62f * Screen.height;
            }
            return 0.98f * Screen.height;
        }
    }

    /// <summary>
    /// Unlike the consts above, these durations are static fields, so other code can change them at
    /// run time; magnet, speed-up and shield start at zero.
    /// </summary>
    public static float TOOL_TIME_MAGNET = 0f;                               // 游戏中 磁铁 游戏持续时间，第一次购买 的时间
    public static float TOOL_TIME_SPEEDUP = 0f;                              // 游戏中 加速 游戏持续时间 
    public static float TOOL_TIME_SPEEDDOWN = 5f;                            // 游戏中 减速 游戏持续时间 
    public static float TOOL_TIME_REVERSE_CONTROL = 4f;                           // 游戏中 反转控制 游戏持续时间 
    public static float TOOL_TIME_SHIELD = 0f;                               // 游戏中 护盾 游戏持续时间，第一次购买 的时间
    public static float TOOL_TIME_AUTO_FLY = 8f;

    public const int DOUBLE_EXIT_PIPE_INDEX = 10;                             // testPipe中 Pipe函数中 存放的 是出口点 的数组下标

    public const string PIPE_ENTRY_POINT_NAME = "PosMid0";                    // PIPE中 入口点的 名字
    /// <summary>
    /// Matches m_iTotalLevelCount and the 40-entry table in GetVRModeLevelID; all three must change
    /// together.
    /// </summary>
    public const int MAX_LEVEL_ID = 40;                                        //固定关卡数量
    public const string END_LINE_NAME = "EndLine";                           // 滚轮的 最底部
    public const int m_iTotalLevelCount = 40;

    public const int m_iRolerCount = 7;
        
    public const int m_iCarrierCount = 6;
        
    public const int m_iOrnamentCount = 7;

    /// <summary>
    /// Zero until Init runs; Init fills both with the ratio of a 480 by 800 reference size to the
    /// real screen.
    /// </summary>
    public static float ScreenScaleX;
    public static float ScreenScaleY;
    public const string COIN_NAME_IN_ATLAS = "jinbi";                           // 金币
    public const string DIAMONDS_NAME_IN_ATLAS = "zhuanshi";                    // 钻石
    public const string STAR_NAME_IN_ATLAS = "xingxing_liang";                  // 星星
    public const string STAR_SHELL_NAME_IN_ATLAS = "xingxing_kong";             // 黑色的彩星
    public const string LIGHT_GRAY_NAME_IN_ATLAS = "map_heidi";                 // 底
    public const string LIGHT_BLUE_NAME_IN_ATLAS = "map_faguangdi";             // 发光底

    public const string START_SCENE_NAME = "StartScene";                        // 开始场景的名字
    public const string GAME_SCENE_NAME = "GameScene";

    /// <summary>
    /// Chosen on every read from the VR flag, so the name follows a mode change made after startup.
    /// </summary>
    public static string SHIFT_SCENE_NAME
    {
        get
        {
            if (ShiftSceneMgr.g_bVRMode)
            {
                return "LandLeftShiftScene";
            }
            return "ShiftScene";
        }
    }
    public const string VR_GAME_SCENE_NAME = "VRGameScene";              // 游戏场景名字

    public const string REWARD_INLINE_EMPTY_NAME = "zaixianjiangli1";           // 空香蕉形状的名字
    public const string REWARD_INLINE_FULL_NAME = "zaixiangjiangli2";           // 满香蕉形状的名字

    // 三星手机的 型号
    public const string GLAXY_Y_Type = "GT-S5360";

    // 自动飞行的道具的速度
    public const int AUTO_FLY_SPEED = 100;

    public const int GLIDER_ID = 1;      // 滑翔翼 的ID


    public const string TUTORIAL_STEP = "TutorialStep";
	
	public const string VR_TRIGGER_NAME = "VRTrigger";

	/// <summary>
	/// Index 0 is the start-point component and index n + 1 loads NewComponent n, giving 26
	/// entries, the same count as arrLength below.
	/// </summary>
	public static string[] arrPipePartName =
    {
        "Pipe/ComponentStartPoint",
        "Pipe/NewComponent0",
        "Pipe/NewComponent1",
        "Pipe/NewComponent2",
        "Pipe/NewComponent3",
        "Pipe/NewComponent4",
        "Pipe/NewComponent5",
        "Pipe/NewComponent6",
        "Pipe/NewComponent7",
        "Pipe/NewComponent8",
        "Pipe/NewComponent9",
        "Pipe/NewComponent10",
        "Pipe/NewComponent11",
        "Pipe/NewComponent12",
        "Pipe/NewComponent13",
        "Pipe/NewComponent14",
        "Pipe/NewComponent15",
        "Pipe/NewComponent16",
        "Pipe/NewComponent17",
        "Pipe/NewComponent18",
        "Pipe/NewComponent19",
        "Pipe/NewComponent20",
        "Pipe/NewComponent21",
        "Pipe/NewComponent22",
        "Pipe/NewComponent23",
        "Pipe/NewComponent24"
    };

    /// <summary>
    /// A mutable static, not a const, so its value can be changed while the game runs.
    /// </summary>
    public static int QTE_READY_MAX_SPEED = 42;                             // QTE皮划艇 开始的 滚轮的速度

    // 道具名字 包括了 爆炸出来的道具
    public static string[] toolName =
    {
        "Coin","SpeedUp","SpeedDown","Magnet","DoubleCoin","Reverse","Shark","Protection","Diamond"
    };

    // 道具泡泡的路径
    public static string[] m_strPropPath = new string[]
    {
        "Tool/Coin","Tool/SpeedUp","Tool/SpeedDown","Tool/Magnet","Tool/DoubleCoin","Tool/Reverse","Tool/Shark","Tool/Protection","Tool/Diamond"
    };

    // 道具材质用到的数组
    public static string[] arrToolMaterial =
    {
        "gold","accelerate","deceleration","magnet","coinx2","reverse","Shark2","protection","diamond"
    };

    // 滚轮的长度   下标0无意义
    public static int[] arrLength = {0,104,318,318,318,318,318,364,318,318,240,320,168,168,168,168,320,265,318,318,318,318,318,326,174,164};

    // 游戏开始时执行
    public static void Init()
    {
        // Repeat calls leave the scale factors as first computed, even if the screen size changes
        // later.
        if (bInit)
        {
            return;
        }


        bInit = true;
        // A width of 1080 gives 480 / 1080 ≈ 0.444; a zero width would give float infinity, not an
        // exception.
        ScreenScaleX = 480f / Screen.width;
        ScreenScaleY = 800f / Screen.height;
    }

    /// <summary>
    /// Static, so the guard holds for the rest of the process once set.
    /// </summary>
    private static bool bInit = false;


    // 管道主体所在层的遮罩
    public static LayerMask layerMaskPipeBody = 1 << 9;


    /// <summary>
    /// Maps a step in the VR play order to a level ID; the table holds each ID from 1 to 40 exactly
    /// once.
    /// </summary>
    public static int GetVRModeLevelID(int curStep)
    {
        // Built anew on every call.
        int[] arrVRModeLevelID = new int[40]
        {            
            1, 6, 9, 13, 2,
            7, 10, 14, 3, 8,
            11, 24, 4, 18, 12,
            25, 5, 19, 22, 26,
            15, 20, 23, 32, 16,
            21, 30, 33, 17, 28,
            31, 37, 27, 29, 36,
            38, 34, 35, 39, 40
        };

        // Steps run from 0 to 39, so step 11 gives level 24 and step 39 gives level 40.
        if (curStep >= 0 && curStep < arrVRModeLevelID.Length)
        {
            return arrVRModeLevelID[curStep];            
        }

        // Any step outside 0 to 39, negative ones included, returns 0, which is not in the table
        // since level IDs start at 1.
        return 0;
    }
}
