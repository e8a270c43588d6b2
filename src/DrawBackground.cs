/*
 * Holds one background texture field; its Start and Update are empty.
 */
using UnityEngine;

public class DrawBackground : MonoBehaviour {
	public Texture Background;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
