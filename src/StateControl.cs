using UnityEngine;
using System.Collections;

/// <summary>
/// The stage's state, on the main camera: the timer, the stars and rotations counted, and the scores
/// that the tally shows.
/// </summary>
public class StateControl : MonoBehaviour {
	public const int BasicScore = 1000;
	public const int StarMax = 3;
	public static bool isGameOver;
	public static bool isGamePause;
	public static float Timer = MapData.MAXTimer;
	public static int StarCount;
	public static int RotateCount;

	public static int SecScore {
		get { return (int)Timer*10; }
	}
	public static int StarScore {
		get { return StarCount*500; }
	}
	public static int RotateScore {
		get { return RotateCount*100; }
	}
	public static int TotalScore {
		get { return BasicScore+SecScore+StarScore+RotateScore+(isPerfect()?1000:0); }
	}

	/// <summary>
	/// The stage begins once every object of the scene has started.
	/// </summary>
	IEnumerator Start () {
		StartGame();
		yield return null;
		WinLoseControl.setComic();
	}

	/// <summary>
	/// The timer runs while the game does; at 0 the game is over and lost.
	/// </summary>
	void Update () {
		if (isGameOver || isGamePause) return;
		Timer -= Time.deltaTime;
		if (Timer <= 0) {
			Timer = 0;
			isGameOver = true;
			WinLoseControl.setLose();
		}
	}

	/// <summary>
	/// A new stage: counts and timer reset, and the game waits for StaticGameStart.
	/// </summary>
	public static void StartGame() {
		Timer = MapData.MAXTimer;
		StarCount = 0;
		RotateCount = 0;
		isGameOver = false;
		isGamePause = true;
	}

	public static void StaticGameStart() {
		isGameOver = false;
		isGamePause = false;
	}

	public static bool isPerfect() {
		return StarCount == StarMax;
	}

	public void addCrasher(GameObject star) {
		StarCount++;
		Destroy(star);
	}
}
