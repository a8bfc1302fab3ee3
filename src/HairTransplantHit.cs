/*
 * Handles tool drops in the hair transplant steps. The object named "headHit" or "skin" reacts to
 * tools whose names begin with a step number. Each match hides the shared hint pointer, turns off
 * the tool's collider, ToolController and drag, and plays the tool's tweens from where it was
 * dropped. This object's own collider is never turned off, so one zone can accept each tool in
 * turn.
 */
using UnityEngine;

public class HairTransplantHit : MonoBehaviour {

	public GameObject hairPointer;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)  {
		Debug.Log (this.name + " collide with " + other.name);

		// The marker goes back with its first TweenPosition and turns with PlayForward on its
		// first TweenRotation. PlayForward plays toward the end state rather than restarting.
		if (this.name.Equals ("headHit") && other.name.Equals ("1_Marker")) {
			hairPointer.SetActive(false);
			Debug.Log ("am hit ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			// The current local position becomes the tween start, so the tool moves away from its
			// drop point.
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			other.GetComponents<TweenRotation>() [0].PlayForward();
		}

		// The trimmer, scissor and needle branches move the tool by position only, with no
		// rotation.
		if(this.name.Equals("skin") && other.name.Equals("2_Trimmer")){
			hairPointer.SetActive(false);
			Debug.Log ("am hit ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
		}

		if(this.name.Equals("skin") && other.name.Equals("3_Cutter")){
			hairPointer.SetActive(false);
			Debug.Log ("am hit ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			other.GetComponents<TweenRotation>() [0].PlayForward();
		}

		// The iodine starts its rotation before its position tween, and both begin in the same
		// frame.
		if(this.name.Equals("skin") && other.name.Equals("3_Iodine")){
			hairPointer.SetActive(false);
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenRotation>() [0].PlayForward();
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
		}

		if(this.name.Equals("skin") && other.name.Equals("4_Scissor")){
			hairPointer.SetActive(false);
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
		}

		if(this.name.Equals("skin") && other.name.Equals("5_Plate")){
			hairPointer.SetActive(false);
			// The plate also plays the cream sound through the shared SoundManager.
			Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.tubeCream);
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
		}

		if(this.name.Equals("skin") && other.name.Equals("6_needle")){
			hairPointer.SetActive(false);
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
		}

		if(this.name.Equals("headHit") && other.name.Equals("7_Machine")){
			hairPointer.SetActive(false);
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			// The machine restarts its rotation with ResetAndPlay and enables its SpriteAnimation,
			// so the animation starts only once the tool reaches the head.
			other.GetComponents<TweenRotation>() [0].ResetAndPlay();
			other.GetComponent<SpriteAnimation>().enabled = true;
		}

		if(this.name.Equals("headHit") && other.name.Equals("8_HairMachine")){
			hairPointer.SetActive(false);
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			// The hair machine uses PlayForward, like the marker and cutter, rather than a reset.
			other.GetComponents<TweenRotation>() [0].PlayForward();
		}
	}
}
