/// <summary>
/// The ice of IceTrigger; it falls when its trigger is entered.
/// </summary>
public class ObsIceOrgan : BaseObstacle {

    public void OnBeginFall() {
        BeginMove(UnityEngine.Vector3.zero);
    }
}
