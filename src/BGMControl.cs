using UnityEngine;
public class BGMControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The music source follows the BGM setting each time this object starts.
		if(! PlayerData.BGMenable)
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
