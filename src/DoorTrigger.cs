/*
 * Plays the closing animation whenever the object is enabled. When a collider on layer 14 enters,
 * it plays the opening animation at double speed with a door sound.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
    string openDoorAnim = "doorAnim";

    // Use this for initialization
    void Start()
    {
        animation[openDoorAnim].speed = 2;
    }

    void OnEnable()
    {
        animation.Play("doorCloseAnim");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 14 && !animation.IsPlaying(openDoorAnim))
        {
            animation.Play(openDoorAnim);
            GameMgr.Instance.PlayAudio(EuAudioType.eu_door);
        }
    }
}
