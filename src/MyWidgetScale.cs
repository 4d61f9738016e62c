/*
 * Stretches the attached transform horizontally so UI fits the screen's aspect ratio, using a
 * portrait ratio in VR mode and a landscape ratio otherwise. Only the first instance to wake reads
 * the screen size, and every later instance reuses it. Each mode's factor is kept in its own
 * static field, which g_fAdaptedX returns for the current mode.
 */
using UnityEngine;

public class MyWidgetScale : MonoBehaviour {

    public static float g_fAdaptedX
    {
        // Returns zero for a mode until some instance has run Awake in that mode.
        get
        {
            if (ShiftSceneMgr.g_bVRMode)
            {
                return _fVrModeAdaptedX;
            }
            return _fNormalModeAdaptedX;
        }
    }

    static int g_iScreenWidth, g_iScreenHeight;
    static bool g_bInit = true;

    static float _fVrModeAdaptedX;
    static float _fNormalModeAdaptedX;

    void Awake()
    {
        if (g_bInit)
        {
            g_iScreenHeight = Screen.height;
            g_iScreenWidth = Screen.width;
            g_bInit = false;
        }
        AdjustWidgetScale();
    }
    void AdjustWidgetScale()
    {
        int iScreenHeight = g_iScreenHeight;
        int iScreenWidth = g_iScreenWidth;

        if (ShiftSceneMgr.g_bVRMode)
        {
            // In VR mode the width is made the shorter side. For example, 1080 by 1920 gives
            // 1920/1080 ≈ 1.778, divided by 5/3 ≈ 1.067.
            if (iScreenWidth > iScreenHeight)
            {
                int iTemp = iScreenWidth;
                iScreenWidth = iScreenHeight;
                iScreenHeight = iTemp;
            }

            float fUiDefaultWidthScale = 5.0f / 3;
            float fCalcScaleX = (iScreenHeight * 1.0f) / iScreenWidth;
            _fVrModeAdaptedX = fCalcScaleX / fUiDefaultWidthScale;
            transform.localScale = new Vector3(_fVrModeAdaptedX, 1.0f, 1.0f);
        }
        else
        {
            // Outside VR mode the width is made the longer side. For example, 1920 by 1080 gives
            // 1.778 / 0.6 ≈ 2.963.
            if(iScreenWidth < iScreenHeight)
            {
                int iTemp = iScreenWidth;
                iScreenWidth = iScreenHeight;
                iScreenHeight = iTemp;
            }

            float fUiDefaultWidthScale = 0.6f;
            float fCalcScaleX = (iScreenWidth * 1.0f) / iScreenHeight;
            _fNormalModeAdaptedX = fCalcScaleX / fUiDefaultWidthScale;
            g_bInit = false;
            transform.localScale = new Vector3(_fNormalModeAdaptedX, 1.0f, 1.0f);
        }
    }
}
