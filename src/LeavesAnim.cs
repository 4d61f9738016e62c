using UnityEngine;

/// <summary>
/// Leaves on the jump path; the jump QTE shakes them as the player flies through.
/// </summary>
public class LeavesAnim : MonoBehaviour
{
    public void PlayAnim()
    {
        // Same clip and double speed as LeavesAnimTrigger.
        animation["AnimLeaves"].speed = 2.0f;
        animation.Play("AnimLeaves");
    }
}
