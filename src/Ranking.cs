/*
 * Keeps scores in PlayerPrefs: a ten-entry table of names and scores for each level, a best score
 * for each stage, and running totals for each level and overall. Keys are a prefix with the level
 * or stage number and the slot index appended. Reading a missing key gives 0 or an empty string,
 * so an unplayed table reads as all zeros. Saving a stage score also reports clear-time and
 * new-record achievements.
 */
using UnityEngine;

public class Ranking : MonoBehaviour {
	
	
	
	public static string[] GetLevelRankString(int Levelnum)
	{
		string[] Ranking=new string[LevelSize];
		for(int temp=0;temp<LevelSize;temp++)
		{
			Ranking[temp] = PlayerPrefs.GetString(LevelDataName+Levelnum+temp);
		}
		return Ranking;
	}
	public static int[] GetLevelRank(int Levelnum)
	{
		int[] Ranking=new int[LevelSize];
		for(int temp=0;temp<LevelSize;  temp++)
		{
			Ranking[temp] = PlayerPrefs.GetInt(LevelDataScore+Levelnum+temp);
		}
		return Ranking;
	}
	
	
	
	public static void TestInputRank(string name,int score)
	{
		SetLevelRank(MenuControl.LevelNow, name , score);
	}
	
	public static void SetLevelRank(int Levelnum, string stringname, int score)
	{
		
		string[] stringRanking=GetLevelRankString(Levelnum);
		int[] Ranking=GetLevelRank(Levelnum);
		
		// Finds the first slot whose score is strictly below the new one, so a tie goes after the
		// existing equal entries; if no slot qualifies, nothing is saved.
		for(int temp=0;temp<LevelSize;temp++)
		{
			if(Ranking[temp]<score)
			{
				// Shifts the lower entries down one slot and drops the last one, e.g. scores
				// 900,500,300 with a new 600 become 900,600,500.
				for(int insert = LevelSize-1; insert >temp ; insert--)
				{
					Ranking[insert] = Ranking[insert-1];
					stringRanking[insert] = stringRanking[insert-1];
				}
				Ranking[temp] = score;
				stringRanking[temp] = stringname;
				
				
				// Rewrites the whole table; e.g. level 2 slot 0 is stored under "LevelS20" and
				// "LevelN20".
				for(int save = 0;save<LevelSize;save++)
				{
					Debug.Log(" Level["+Levelnum+" ] "+save+" = "+stringRanking[save]+". "+Ranking[save]);
					PlayerPrefs.SetInt(LevelDataScore+Levelnum+save,Ranking[save]);
					PlayerPrefs.SetString(LevelDataName+Levelnum+save,stringRanking[save]);
				}
				return;
			}
		}
	}
	
	public static int getLevelScores(int level)
	{
		 return PlayerPrefs.GetInt(LevelScores + level);
	}
	
	public static int getTotalScores()
	{
		 return PlayerPrefs.GetInt(TotalScores);
	}
	
	
	public static int GetSingleStageRank(string stagenum)
	{
		return PlayerPrefs.GetInt(StageSingleDataName+stagenum);
	}

    private static int LevelSize = 10;


	public static void SetSingleStageRank(string stagenum, int score)
	{
		int lastscore = GetSingleStageRank(stagenum);
		
		// A missing stage time reads back as MAXTimer.
		float time = PlayerPrefs.GetFloat(StageTime,MapData.MAXTimer);
		
		
		// A stored time equal to MAXTimer counts as having no earlier time. Otherwise a clear-time
		// achievement is reported only when MAXTimer minus Timer is below the stored time, and the
		// difference is passed.
		if( time == MapData.MAXTimer)
		{
			Achievement.CASE_LevelClearTime( MapData.MAXTimer - StateControl.Timer, MenuControl.LevelNow );
		}
		else if(MapData.MAXTimer - StateControl.Timer < time)
		{
			Achievement.CASE_LevelClearTime( MapData.MAXTimer - StateControl.Timer - time , MenuControl.LevelNow);
		}
		
		// Only an improvement is saved, and both totals grow by the gain rather than the whole
		// score, e.g. going from 300 to 500 adds 200.
		if(score > lastscore)
		{
			// A new record is reported only when a previous score existed and GameMode is at least
			// 1.
			if(lastscore>0 && MenuControl.GameMode>=1)
			{
				Achievement.CASE_NewRecord(1);
			}
			PlayerPrefs.SetInt(TotalScores,PlayerPrefs.GetInt(TotalScores)+(score-lastscore));
			PlayerPrefs.SetInt(LevelScores+MenuControl.LevelNow,PlayerPrefs.GetInt(LevelScores+MenuControl.LevelNow)+(score-lastscore));
			PlayerPrefs.SetInt(StageSingleDataName+stagenum,score);
		}
	}
	
	public static int[] GetStageRank(string stagenum)
	{
		int[] Ranking=new int[StageSize];
		
		for(int temp=0;temp<StageSize;temp++)
		{
			Ranking[temp] = PlayerPrefs.GetInt(StageDataName+stagenum+temp);
		}
		return Ranking;
	}
	
	public static void SetStageRank(string stagenum, int score)
	{
		
		int[] Ranking=GetStageRank(stagenum);
		
		for(int temp=0;temp<StageSize;temp++)
		{
			if(Ranking[temp]<score)
			{
				for(int insert = StageSize-1; insert >temp ; insert--)
				{
					Ranking[insert] = Ranking[insert-1];
				}
				Ranking[temp] = score;
				for(int save = 0;save<StageSize;save++)
				{
					PlayerPrefs.SetInt(StageDataName+stagenum+save,Ranking[save]);
				}
				return;
			}
		}
	}
	
	/// <summary>
	/// With one slot, SetStageRank keeps just the highest score for each stage.
	/// </summary>
	private static int StageSize =1; 
	private static string LevelScores = "LevelTotalScores";
	private static string TotalScores = "TotalScores";
	
	private static string StageTime = "StageTime";
	private static string StageSingleDataName = "StageS";
	private static string StageDataName = "Stage";
	private static string LevelDataName = "LevelN";
	private static string LevelDataScore = "LevelS";
}
