using UnityEngine;

/// <summary>
/// The stage-clear effect; StartPlay tells whether it is playing.
/// </summary>
public class WinEffect : MonoBehaviour {
	public static bool StartPlay;
}
