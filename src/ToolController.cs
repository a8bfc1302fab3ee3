using UnityEngine;

/// <summary>
/// A draggable tool. Let go while this is still enabled, that is when no hit handler has locked
/// it, the tool goes back to where it was picked up.
/// </summary>
public class ToolController : MonoBehaviour {
	private Vector3 pickedUpAt;

	void OnPress (bool isPressed) {
		if (isPressed) {
			pickedUpAt = transform.localPosition;
		} else if (enabled) {
			transform.localPosition = pickedUpAt;
		}
	}
}
