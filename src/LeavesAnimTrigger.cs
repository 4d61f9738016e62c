/*
 * Plays the AnimLeaves clip at double speed on one of four named leaf children, which Awake finds
 * among the direct children and PlayLeavesAnim picks by number.
 */
using UnityEngine;

public class LeavesAnimTrigger : MonoBehaviour {
	GameObject objLeaves1;
	GameObject objLeaves3;
	GameObject objLeaves5;
	GameObject objLeaves6;
	
	void Awake() {
		foreach(Transform tran in this.transform) {
			switch(tran.name) {
			case "leaves1": 	objLeaves1 = tran.gameObject; 		break;
			case "leaves3": 	objLeaves3 = tran.gameObject; 		break;
			case "leaves5": 	objLeaves5 = tran.gameObject; 		break;
			case "leaves6": 	objLeaves6 = tran.gameObject; 		break;
			}
		}
	}
	
	/// <summary>
	/// Only 1, 3, 5 and 6 are handled, and other numbers do nothing. A child missing from the
	/// hierarchy leaves its field null.
	/// </summary>
	public void PlayLeavesAnim(int index) {
		switch (index) {
			case 1: 	objLeaves1.animation["AnimLeaves"].speed = 2.0f;
				objLeaves1.animation.Play("AnimLeaves");
				
				break;
			case 3:
				objLeaves3.animation["AnimLeaves"].speed = 2.0f;
				objLeaves3.animation.Play("AnimLeaves");
				break;
			case 5:
				objLeaves5.animation["AnimLeaves"].speed = 2.0f;
				objLeaves5.animation.Play("AnimLeaves");
				break;
			case 6:
				objLeaves6.animation["AnimLeaves"].speed = 2.0f;
				objLeaves6.animation.Play("AnimLeaves");
				break;
		}
	}
}
