/*
 * Handles tool drops in the lip treatment. The character accepts the marker, four lip zones accept
 * the injection, and a sweat drop accepts the towel. Each match hides a hint pointer, turns off
 * the tool's collider, ToolController and drag, and plays a tool tween from the tool's current
 * position.
 */
using UnityEngine;

public class LipsHit : MonoBehaviour {
	/// <summary>
	/// The marker and injection hits hide lipsPointer; the towel hit hides headPointer.
	/// </summary>
	public GameObject lipsPointer;
	public GameObject headPointer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)  {
		Debug.Log (this.name + " collide with " + other.name);

		if(this.name.Equals("character")  && other.name.Equals("1_Marker")){
			lipsPointer.SetActive(false);
			Debug.Log ("am hit ...");
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
		}

		// Each lip zone turns off its own collider, so it reacts once. Each zone plays a different
		// TweenPosition on the injection: upper one uses 0, upper two uses 1, lower one uses 4 and
		// lower two uses 5. The injection therefore needs at least six TweenPosition components,
		// in that order.
		if(this.name.Equals("UperOneHit") && other.name.Equals("2_Injection")){
			lipsPointer.SetActive(false);
			Debug.Log ("Boom ... i am hit");
			this.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();

		}

		if(this.name.Equals("UperTwoHit")  && other.name.Equals("2_Injection")){
			lipsPointer.SetActive(false);
			Debug.Log ("Boom ... i am hit again ");
			this.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [1].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [1].ResetAndPlay();
		}

		if(this.name.Equals("lowerOneHit")  && other.name.Equals("2_Injection")){
			lipsPointer.SetActive(false);
			Debug.Log ("Boom ... i am hit again n again ");
			this.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			// Index 4 is the fifth TweenPosition on the injection. Indices 2 and 3 are not used by
			// any branch here.
			other.GetComponents<TweenPosition>() [4].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [4].ResetAndPlay();
		}

		if(this.name.Equals("lowerTwoHit")  && other.name.Equals("2_Injection")){
			lipsPointer.SetActive(false);
			Debug.Log ("Boom ... i am hit again n again n again");
			this.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [5].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [5].ResetAndPlay();
		}

		// The sweat drop also turns off its own collider, so the towel wipes it only once.
		if(this.name.Equals("sweatingDrop")  && other.name.Equals("3_Towel")){
			headPointer.SetActive(false);
			Debug.Log ("Boom Boom Boom ... again n again");
			this.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<BoxCollider2D> ().enabled = false;
			other.GetComponent<ToolController> ().enabled = false;
			other.GetComponent<UIDragObject>().enabled = false;
			other.GetComponents<TweenPosition>() [0].from = other.transform.localPosition;
			other.GetComponents<TweenPosition>() [0].ResetAndPlay();
			// The towel plays its second TweenRotation (index 1), so it needs at least two
			// TweenRotation components.
			other.GetComponents<TweenRotation>() [1].PlayForward();
		}
	}
}
