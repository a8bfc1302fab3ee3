/*
 * Handles tool drops in the hair sampling step. When a dragged tool enters this trigger, this
 * object's name together with the tool's name picks a branch. That branch hides a hint pointer,
 * locks the tool and plays its tweens starting from where it was dropped.
 */
using UnityEngine;

public class HairSamplingHit : MonoBehaviour {

	public GameObject pointerToPlate;
	public GameObject pointerToMachine;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)  {
		Debug.Log (this.name + " collide with " + other.name);

		// Tools "1" to "5" on the "level" object all get the same handling. Their collider,
		// ToolController and drag are turned off so the tool cannot retrigger or be moved again.
		// Then the first TweenPosition and the first TweenScale play. Each tool must carry all of
		// these components, or the lookups fail with a null or index error.
		if (this.name.Equals ("level") && other.name.Equals ("1")) {
			pointerToMachine.SetActive(false);
			Debug.Log ("Am hit bro ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			// Setting from before ResetAndPlay makes the tween start at the drop point instead of
			// at its stored start.
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			other.GetComponents<TweenScale>() [0].ResetAndPlay();
		}

		if (this.name.Equals ("level") && other.name.Equals ("2")) {
			pointerToMachine.SetActive(false);
			Debug.Log ("Am hit bro ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			other.GetComponents<TweenScale>() [0].ResetAndPlay();
		}

		if (this.name.Equals ("level") && other.name.Equals ("3")) {
			pointerToMachine.SetActive(false);
			Debug.Log ("Am hit bro ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			other.GetComponents<TweenScale>() [0].ResetAndPlay();
		}

		if (this.name.Equals ("level") && other.name.Equals ("4")) {
			pointerToMachine.SetActive(false);
			Debug.Log ("Am hit bro ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			other.GetComponents<TweenScale>() [0].ResetAndPlay();
		}

		if (this.name.Equals ("level") && other.name.Equals ("5")) {
			pointerToMachine.SetActive(false);
			Debug.Log ("Am hit bro ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			other.GetComponents<TweenScale>() [0].ResetAndPlay();
		}

		// The cutter branch also turns off this object's own collider, so only the first cutter
		// contact counts. It hides the plate pointer instead of the machine pointer and plays no
		// scale tween.
		if (this.name.Equals ("somthing") && other.name.Equals ("1_cutter")) {
			pointerToPlate.SetActive(false);
			this.GetComponent<BoxCollider2D> ().enabled = false;
			Debug.Log ("Am hit bro ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
		}
	}
}
