/// <summary>
/// Game-scene singleton; GameMgr drops it when the scene ends.
/// </summary>
public class My3DUIClickMgr
{
    private static My3DUIClickMgr m_oInstance;

    public static void Destroy()
    {
        m_oInstance = null;
    }
}
