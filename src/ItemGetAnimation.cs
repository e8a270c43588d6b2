using UnityEngine;
using System.Collections;

/// <summary>
/// The item-get effect of the scene: GetItem shows it at a position for ShowTime seconds.
/// </summary>
public class ItemGetAnimation : MonoBehaviour {
	public float ShowTime = 0.5f;
	static ItemGetAnimation effect;

	void Awake () {
		effect = this;
	}

	public static void GetItem(Vector3 position) {
		effect.transform.position = position;
		effect.gameObject.SetActiveRecursively(true);
		effect.StopAllCoroutines();
		effect.StartCoroutine(effect.Hide());
	}

	IEnumerator Hide() {
		yield return new WaitForSeconds(ShowTime);
		gameObject.SetActiveRecursively(false);
	}
}
