using UnityEngine;

public class ManAnimSpeed : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Doubles the idle clip speed once on load; the object needs an "idle" clip.
		animation["idle"].speed = 2.0f;
	}
}
