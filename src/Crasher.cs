using UnityEngine;

/// <summary>
/// Pickup that reports itself to StateControl when the player enters its trigger.
/// </summary>
public class Crasher : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerEnter(Collider other) {
		Debug.Log("Star Trigger Enter = "+other.name);
		// The player is matched by object name, and a pickup made after game over is ignored.
		if (other.name.Equals(MapData.Player.name) && !StateControl.isGameOver) {
			ItemGetAnimation.GetItem(transform.position);
			Camera.main.GetComponent<StateControl>().addCrasher(this.gameObject);
		}
	}
}
