using UnityEngine;
public class SoundControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The effect source follows the effects setting each time this object starts.
		if(! PlayerData.Effectenable)
		{
			this.GetComponent<AudioSource>().enabled = false;
		}
		else
		{
			this.GetComponent<AudioSource>().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
