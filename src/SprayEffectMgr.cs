/// <summary>
/// Game-scene singleton; GameMgr drops it when the scene ends.
/// </summary>
public class SprayEffectMgr
{
    private static SprayEffectMgr m_oInstance;

    public static void Destroy()
    {
        m_oInstance = null;
    }
}
