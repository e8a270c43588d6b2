using UnityEngine;

/// <summary>
/// The achievements: 0-24 clear a stage of a level within a time (five a level), fed by
/// CASE_LevelClearTime; 25-28 beat a stage's best score a number of times, fed by CASE_NewRecord.
/// AchievePercent is the progress toward each goal; SaveAchieve keeps it in PlayerPrefs, and it is
/// read back on first use and after PlayerData.resetData.
/// </summary>
public class Achievement {
	public enum ACH {
		LEVEL1_60, LEVEL1_45, LEVEL1_30, LEVEL1_20, LEVEL1_10,
		LEVEL2_60, LEVEL2_45, LEVEL2_30, LEVEL2_20, LEVEL2_10,
		LEVEL3_60, LEVEL3_45, LEVEL3_30, LEVEL3_20, LEVEL3_10,
		LEVEL4_60, LEVEL4_45, LEVEL4_30, LEVEL4_20, LEVEL4_10,
		LEVEL5_60, LEVEL5_45, LEVEL5_30, LEVEL5_20, LEVEL5_10,
		RECORD_1, RECORD_10, RECORD_50, RECORD_100
	}
	const int TimeMax = 25;
	static int[] TimeGoal = new int[]{60,45,30,20,10};
	static int[] RecordGoal = new int[]{1,10,50,100};

	public static string[] AchieveTitle = new string[AchievementController.AchievementMax];
	public static string[] AchieveText = new string[AchievementController.AchievementMax];
	public static bool[] AchieveEnable = new bool[AchievementController.AchievementMax];
	public static int[] AchievePercent = new int[AchievementController.AchievementMax];
	static int Records;

	static Achievement() {
		for (int i=0; i<TimeMax; i++) {
			AchieveTitle[i] = "Level "+(i/5+1)+" in "+TimeGoal[i%5]+"s";
			AchieveText[i] = "Clear a stage of level "+(i/5+1)+" within "+TimeGoal[i%5]+" seconds.";
		}
		for (int i=TimeMax; i<AchievementController.AchievementMax; i++) {
			AchieveTitle[i] = RecordGoal[i-TimeMax]+" New Record"+(i>TimeMax?"s":"");
			AchieveText[i] = "Beat a stage's best score "+RecordGoal[i-TimeMax]+" times.";
		}
		LoadAchieve();
	}

	/// <summary>
	/// Reads the saved progress; what is reached already is enabled, so it is not shown again.
	/// </summary>
	public static void LoadAchieve() {
		Records = PlayerPrefs.GetInt("AchieveRecords");
		for (int i=0; i<AchievementController.AchievementMax; i++) {
			AchievePercent[i] = PlayerPrefs.GetInt("Achieve"+i);
			AchieveEnable[i] = AchievePercent[i] >= 100;
		}
	}

	public static void SaveAchieve() {
		PlayerPrefs.SetInt("AchieveRecords",Records);
		for (int i=0; i<AchievementController.AchievementMax; i++) {
			PlayerPrefs.SetInt("Achieve"+i,AchievePercent[i]);
		}
	}

	/// <summary>
	/// A clear of a stage of level (0-based) in time seconds; the goals it is within are reached.
	/// </summary>
	public static void CASE_LevelClearTime(float time, int level) {
		for (int i=level*5; i<level*5+5; i++) {
			int percent = time <= TimeGoal[i%5] ? 100 : (int)(TimeGoal[i%5]*100/time);
			if (percent > AchievePercent[i]) AchievePercent[i] = percent;
		}
	}

	public static void CASE_NewRecord(int count) {
		Records += count;
		for (int i=TimeMax; i<AchievementController.AchievementMax; i++) {
			AchievePercent[i] = Mathf.Min(100,Records*100/RecordGoal[i-TimeMax]);
		}
	}

	/// <summary>
	/// True once: the first time it is asked after the achievement is reached, which enables it.
	/// </summary>
	public static bool CheckAchievement(ACH ach) {
		int i = (int)ach;
		if (AchieveEnable[i] || AchievePercent[i] < 100) return false;
		AchieveEnable[i] = true;
		return true;
	}

	public static void SendGameCenter() {
		for (int i=0; i<AchievementController.AchievementMax; i++) {
			Social.ReportProgress(((ACH)i).ToString(),AchievePercent[i],success => {});
		}
	}
}
