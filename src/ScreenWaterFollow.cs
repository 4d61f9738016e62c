/*
 * Draws a texture with immediate-mode GUI that slides down the screen, speeding up and growing as
 * it goes. Once it passes the bottom, it deactivates its object and stops the debuff audio. Reset
 * randomizes the start size, position and speed, and runs from Start and from SplatterMgr before
 * each reuse.
 */
using UnityEngine;

public class ScreenWaterFollow : MonoBehaviour
{

    public Texture2D splatTextures;
    /// <summary>
    /// The minimum and maximum width are equal, so the width always starts at the full screen
    /// width.
    /// </summary>
    float minScreenWidth = Screen.width * 1.0f;
    float maxScreenWidth = Screen.width * 1.0f;
    float minScreenHeight = Screen.height * 0.5f;
    float maxScreenHeight = Screen.height * 0.9f;

    float hei;
    public float slideSpeed = 0.6f;
    float wid;
    float xPos;
    float yPos;
    bool bEndSlide;
    /// <summary>
    /// GUI coordinates are scaled by the screen size relative to 480 by 800.
    /// </summary>
    float scaleY = Screen.height / 800f;
    float scaleX = Screen.width / 480f;
    bool bSetGUIMatrix = true;
    public void Update()
    {
        // The speed rises by the elapsed time each frame, so the fall accelerates.
        slideSpeed += Time.deltaTime;
        yPos += slideSpeed;
        // The size grows by 3 units per second in both directions.
        hei += 3 * Time.deltaTime;
        wid += 3 * Time.deltaTime;

        if (yPos > Screen.height)
        {
            Reset();
            gameObject.active = false;
            GameMgr.Instance.StopAudio(EuAudioType.eu_debuff);
        }
    }
    public void OnGUI()
    {
        // The engine resets the GUI matrix for each OnGUI call, so it is set on every call, and
        // never in VR mode.
        if (bSetGUIMatrix)
        {
            if (!ShiftSceneMgr.g_bVRMode)
                GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
        }
        GUI.DrawTexture(new Rect(xPos, yPos, wid, hei), splatTextures, ScaleMode.ScaleToFit, true, 0f);
    }
    public void Start()
    {
        Reset();
    }
    public void Reset()
    {
        slideSpeed = Random.Range(0.3f, 0.4f);
        wid = Random.Range(minScreenWidth, maxScreenWidth);
        hei = Random.Range(minScreenHeight, maxScreenHeight);
        // The texture starts in the left tenth of the screen, between 30% and 70% of the way down.
        xPos = Screen.width * Random.Range(0.0f, 0.1f);
        yPos = Screen.height * Random.Range(0.3f, 0.7f);
    }
}
