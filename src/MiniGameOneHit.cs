using UnityEngine;

/// <summary>
/// Trigger handler for the sorting mini-game, on the despawner and on the boxes. An item that
/// reaches the despawner is a miss; an item whose itemName is the box's name is sorted into it.
/// </summary>
public class MiniGameOneHit : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)  {
		Debug.Log (this.name + " collide with " + other.name);
		ItemProperty item = other.GetComponent<ItemProperty>();

		if(this.name.Equals("despawnerCollider") && item != null){
			Singleton<GameManager>.Instance.lifeCounter++;
			SimplePool.Despawn(other.gameObject);
		}
		else if(item != null && item.itemName.Equals(this.name)){
			Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.itemMatchToBox);
			SimplePool.Despawn(other.gameObject);
		}
	}
}
