// Stand-in for the device's ad, analytics and store services: a device with no such service.
using UnityEngine;

public static class Platform
{
    public static void FlurryEnterEndlessLevel() { }
    public static void FlurryEnterLevelTimes(int level) { }
    public static void FlurryEnterSpecialLevel(string name) { }
    public static void flurryEvent_VREnter(int level) { }
    public static void ShowFeatureView() { }
    public static void HideFeatureView() { }
    public static void ShowFullScreenSmall() { }
    public static void HideFullScreenSmall() { }
    public static bool IsFullScreenSmallShowing() { return false; }
    public static void ShowMoreGames() { }
    public static void Rating() { }
}

// The video ad service: absent on this device, so Instance is null.
public class VideoAdRewardMgr : MonoBehaviour
{
    private static VideoAdRewardMgr m_oInstance = null;
    public static VideoAdRewardMgr Instance { get { return m_oInstance; } }
    public void EnableFreeRevive() { }
}
