using UnityEngine;

/// <summary>
/// Data for a pickable item: its name and two hit flags.
/// </summary>
public class ItemProperty : MonoBehaviour {

    public string itemName;
    public bool ishit ;
    public bool iWasHit;

    // Use this for initialization
    void Start () {
        // Clear the hit flag on start, whatever value was set in the inspector.
        ishit = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
