using UnityEngine;

/// <summary>
/// The player's settings and saved progress, and the screen size that the menu layout is drawn for.
/// </summary>
public class PlayerData {
	public static Vector2 DefaultScreenSize = new Vector2(320,480);
	public static bool BGMenable = true;
	public static bool Effectenable = true;
	public static bool TutorialEnable = true;

	public static float ScreenWidth {
		get { return Screen.width; }
	}
	public static float ScreenHeight {
		get { return Screen.height; }
	}

	/// <summary>
	/// Stages cleared, kept in PlayerPrefs.
	/// </summary>
	public static int PlayerStageNum {
		get { return PlayerPrefs.GetInt("PlayerStageNum"); }
		set { PlayerPrefs.SetInt("PlayerStageNum",value); }
	}

	/// <summary>
	/// Wipes the saved progress: stages cleared, rankings, scores and achievements.
	/// </summary>
	public static void resetData() {
		PlayerPrefs.DeleteAll();
		Achievement.LoadAchieve();
	}
}
