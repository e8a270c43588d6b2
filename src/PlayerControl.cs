using UnityEngine;

/// <summary>
/// The stage's player controller; STATEANIs are the objects of its states.
/// </summary>
public class PlayerControl : MonoBehaviour {
	public static PlayerControl control;
	public GameObject[] STATEANIs;

	void Awake () {
		control = this;
	}
}
