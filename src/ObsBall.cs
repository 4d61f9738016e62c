using UnityEngine;

/// <summary>
/// The ball of BallTrigger: once triggered it rolls down the track along its forward.
/// </summary>
public class ObsBall : BaseObstacle {

    private const float ROLL_SPEED = 20f;

    public void Trigger() {
        BeginMove(transform.forward * ROLL_SPEED);
    }

    /// <summary>
    /// Back to the start, still and hidden, for the revived player.
    /// </summary>
    public void Reset() {
        Init();
        gameObject.SetActiveRecursively(false);
    }
}
