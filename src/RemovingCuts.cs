/*
 * Fades this Image a step each time a 2D collider leaves its trigger, then on full fade marks the
 * cut done, advances the progress bar and unlocks the next cut or, for the object named "5", ends
 * the sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemovingCuts : MonoBehaviour {
	public GameObject Particles;
	/// <summary>
	/// Working copy of the Image colour; only its alpha changes before it is written back.
	/// </summary>
	Color obj;
	float value;
	public GameObject HandRevious;
	public GameObject HandNext;
	public GameObject NextCut;
	public GameObject ProgressBar;
	void Start () {
		value = 1;
		obj = gameObject.GetComponent<Image> ().color;
	}
	
	void Update () {
		
	}

	void OnTriggerExit2D(Collider2D other)
	{
		// Starting from 1, completion needs value to drop below zero, not just reach it.
		value = value - 0.2f;
		Debug.Log ("Removing value :"+value);
		obj.a = value;
		gameObject.GetComponent<Image> ().color = obj;
		if (value<0) {
			value = 0;
			Debug.Log ("Next ");
			GameManager.Instance.countcuts++;
			Particles.SetActive (true);
			HandRevious.SetActive (false);
			HandNext.SetActive (true);
			// Stops further exits from counting this cut again.
			gameObject.GetComponent<BoxCollider2D> ().enabled = false;
			SoundManager.Instance.PlayOneShots(SoundManager.Instance.Particles);
			ProgressBar.GetComponent<Image> ().fillAmount += 0.3f;
			if(gameObject.transform.name == "5")
			{
				Debug.Log ("Last Cut");
				ProgressBar.transform.parent.gameObject.SetActive (false);
				NextCut.gameObject.GetComponent<ToolController> ().enabled = false;
				NextCut.gameObject.GetComponent<UIDragObject> ().enabled = false;
				NextCut.gameObject.GetComponent<TweenPosition> ().PlayForward ();
				GameManager.Instance.CheckXray = true;
			}
			else
			NextCut.GetComponent<BoxCollider2D> ().enabled = true;
		} else {
			SoundManager.Instance.PlayOneShots(SoundManager.Instance.cottonRub);
		}
	}
}
