using UnityEngine;

/// <summary>
/// Trigger handler for the nose surgery's noseHit. Each clipper that reaches the nose sets its flag,
/// which NoseSurgery.checkCliperOneAndTwo waits for, and is locked in place like the lips' tools.
/// </summary>
public class NoseHit : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)  {
		Debug.Log (this.name + " collide with " + other.name);

		if(other.name.Equals("clipperOne")){
			GameManager.Instance.isClipperOne = true;
		}

		if(other.name.Equals("clipperTwo")){
			GameManager.Instance.isClipperTwo = true;
		}

		if(other.name.Equals("clipperOne") || other.name.Equals("clipperTwo")){
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
		}
	}
}
