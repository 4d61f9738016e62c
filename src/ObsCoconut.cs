/// <summary>
/// A coconut of CoconutCast; it drops when its cast is triggered.
/// </summary>
public class ObsCoconut : BaseObstacle {

    public void BeginDown() {
        BeginMove(UnityEngine.Vector3.zero);
    }
}
