using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Frame animation: while enabled it steps the object's Image through the frames, over and over.
/// </summary>
public class SpriteAnimation : MonoBehaviour {
	public Sprite[] frames = new Sprite[0];
	public float frameTime = 0.1f;
	private int index;
	private float timer;

	void Update () {
		timer += Time.deltaTime;
		if (frames.Length > 0 && timer >= frameTime) {
			timer = 0;
			index = (index + 1) % frames.Length;
			GetComponent<Image> ().sprite = frames [index];
		}
	}

	public void ResetToBeginning () {
		index = 0;
		timer = 0;
		if (frames.Length > 0) {
			GetComponent<Image> ().sprite = frames [0];
		}
	}
}
