/*
 * On start, gives a scroll view's panel the same world scale on every axis, taken from its world
 * scale along the scroll direction. It then divides the clip region and clip offset by the new
 * local scale and gives each child the inverse scale.
 */
using UnityEngine;

public class SubPanelPosition : MonoBehaviour {
	void Start() {
		UIScrollView parentScroll = transform.GetComponent<UIScrollView> ();

		float parentScale = 1.0f;
		if (parentScroll.movement == UIScrollView.Movement.Vertical) 
			parentScale = transform.lossyScale.y;
		else if(parentScroll.movement == UIScrollView.Movement.Horizontal) 
			parentScale = transform.lossyScale.x;
		else{
			Debug.LogError("Unsupported UIScrollView Movement");
			return;
		}

		// For example, a world scale of (0.5, 2, 1) with vertical movement picks 2, so localScale
		// becomes (4, 1, 2).
		transform.localScale = new Vector3(parentScale/transform.lossyScale.x,parentScale/transform.lossyScale.y,parentScale/transform.lossyScale.z);

		UIPanel parentPanel = transform.GetComponent<UIPanel>();
		parentPanel.baseClipRegion = new Vector4(parentPanel.baseClipRegion.x/transform.localScale.x,parentPanel.baseClipRegion.y/transform.localScale.y,parentPanel.baseClipRegion.z/transform.localScale.x,parentPanel.baseClipRegion.w/transform.localScale.y);
		parentPanel.clipOffset = new Vector2(parentPanel.clipOffset.x/transform.localScale.x,parentPanel.clipOffset.y/transform.localScale.y);

		for (int i =0; i<transform.childCount; i++) {
			transform.GetChild (i).localScale = new Vector3(1.0f/transform.localScale.x,1.0f/transform.localScale.y,1.0f/transform.localScale.z);
		}
	}
}
