using UnityEngine;

/// <summary>
/// The stage map: its fixed values, and its parts, found by name when the scene starts.
/// </summary>
public class MapData : MonoBehaviour {
	public const int MAXTimer = 120;
	public const string BlockName = "Block";
	public static GameObject Player;
	public static GameObject Items;
	public static GameObject Blocks;
	public static GameObject[] BackDecoration = new GameObject[4];

	void Start () {
		Player = GameObject.Find("Player");
		Items = GameObject.Find("Items");
		Blocks = GameObject.Find("Blocks");
		for (int i=0; i<BackDecoration.Length; i++) {
			BackDecoration[i] = GameObject.Find("BackDecoration"+i);
		}
	}
}
