using UnityEngine;

/// <summary>
/// A tappable sprite. A tap sends functionName, with this button, to target while the button is
/// enabled; a disabled button is a locked one.
/// </summary>
public class SpriteButton : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () {
		if (enabled && target != null) {
			target.SendMessage (functionName, gameObject);
		}
	}
}
