/*
 * Tests that play the game's menu and stage scenes through a host that feeds touches, keys and
 * frames of simulated time, then check the objects, texts, textures, saved scores and console
 * lines that result. Before each test, the constructor puts every writable static field of the
 * game's assembly back to the value it held when this class was first used. It then wipes player
 * data and fixes volume and screen height. Console output goes to a per-test writer, so sounds and
 * Game Center reports can be asserted as text. Touch, Tap and Swipe each turn one gesture into a
 * fixed number of frames, so waits and frame counts in the tests line up with them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's statics and the game's are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a scene of the start (example/) into an empty engine, with the game's statics as
/// they first were and no saved data, and plays it with touches, keys and frames of simulated time.
/// </summary>
public class GameTests {
	/// <summary>
	/// Takes the static fields, public or not, of every type in the assembly that holds
	/// MenuControl. Consts (IsLiteral) and readonly fields (IsInitOnly) are dropped, which leaves
	/// the fields the game itself can reassign.
	/// </summary>
	static readonly FieldInfo[] Statics = typeof(MenuControl).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
	/// <summary>
	/// Filled once, in the same order as Statics, when this class's statics first initialize, which
	/// is before any test body runs. These are the values the constructor restores.
	/// </summary>
	static readonly object[] Initial = Statics.Select(f => f.GetValue(null)).ToArray();
	/// <summary>
	/// xUnit builds a new instance for each test, so each test's writer holds only the output of
	/// that test.
	/// </summary>
	readonly StringWriter heard = new StringWriter();

	/// <summary>
	/// Runs before every test. The statics are restored before resetData, so data from an earlier
	/// test cannot survive the reset.
	/// </summary>
	public GameTests() {
		Host.Clear();
		// The indexes match because Initial was built by walking Statics in order.
		for (int i = 0; i < Statics.Length; i++) Statics[i].SetValue(null, Initial[i]);
		PlayerData.resetData();
		AudioListener.volume = 1;
		// The baseline screen height; AReachedAchievementIsShownOnce sets 960 for its own run.
		Screen.height = 480;
		// Sound and Game Center lines are written to the console, so redirecting it lets the tests
		// use Contains on heard.
		Console.SetOut(heard);
	}

	/// <summary>
	/// Each call sets a single touch and advances exactly one frame.
	/// </summary>
	static void Touch(TouchPhase phase, float x, float y) {
		Host.SetTouch(phase, x, y);
		Host.Frame(Scenes.Step);
	}
	/// <summary>
	/// Two frames, both at the same point.
	/// </summary>
	static void Tap(float x, float y) {
		Touch(TouchPhase.Began, x, y);
		Touch(TouchPhase.Ended, x, y);
	}
	/// <summary>
	/// Three frames. The horizontal distance matters to the menus: Swipe(250, 250, 150, 250) moves
	/// 100 left and steps the level carousel forward by one.
	/// </summary>
	static void Swipe(float fromX, float fromY, float toX, float toY) {
		Touch(TouchPhase.Began, fromX, fromY);
		Touch(TouchPhase.Moved, toX, toY);
		Touch(TouchPhase.Ended, toX, toY);
	}
	static void Open(MenuControl.MenuMode mode) {
		// The 0.2 s of simulated time that follows gives the menu frames to build its objects
		// before assertions look for them.
		MenuControl.changeMenuState(mode, 2, 2);
		Scenes.Wait(0.2f);
	}
	static void OpenPopup() {
		// The popup is shown by enabling its component and calling SetMenu directly, without any
		// input.
		PopUpMenu_Tex popup = GameObject.Find("MenuControl").GetComponent<PopUpMenu_Tex>();
		popup.enabled = true;
		popup.SetMenu();
	}
	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Find returns null for a missing object, so Text and Shown fail with a null reference rather
	/// than an assertion message.
	/// </summary>
	static string Text(string name) { return Find(name).GetComponent<GUIText>().text; }
	static string Shown(string name) { return Find(name).renderer.material.mainTexture.name; }
	/// <summary>
	/// Unlike Find, this counts every active object with exactly that name.
	/// </summary>
	static int Count(string name) { return Host.Objects.Count(o => o.active && o.name == name); }
	static void Enter(string star, string other) {
		// DontRequireReceiver keeps the call from failing if nothing on the star handles the
		// message.
		Find(star).SendMessage("OnTriggerEnter", Find(other).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>Stage 2 of the level has no comic and no tutorial: the game runs three seconds in.</summary>
	static void StageRunning() {
		MenuControl.StageNow = 1;
		Scenes.Stage();
		// The extra 0.2 s past three seconds leaves room for the start display to end; the pause
		// check that follows confirms the game is live.
		Scenes.Wait(3.2f);
		Assert.False(StateControl.isGamePause);
	}

	// Menu scene

	[Fact]
	public void LevelSelectShowsTheLevelsAndEntersAnUnlockedOne() {
		MenuControl.GameMode = 1;
		PlayerData.PlayerStageNum = 10;
		Ranking.SetSingleStageRank("0", 1234);
		Scenes.Menu();
		Open(MenuControl.MenuMode.MODE_LEVEL);
		Assert.NotNull(Find("Background"));
		Assert.NotNull(Find("Title"));
		// Takes the six Score digit textures, cuts each name from character 11 on, and joins them.
		// The best of 1234 reads back padded to "001234".
		Assert.Equal("001234", string.Concat(Enumerable.Range(0, 6).Select(i => Find("Score" + i).guiTexture.texture.name.Substring(11))));
		Assert.Equal(MenuControl.LevelMax, Enumerable.Range(0, MenuControl.LevelMax).Count(i => Find("LevelMark" + i) != null));
		// With PlayerStageNum 10, level 1 has no lock mark and level 2 does.
		Assert.Null(Find("LevelMarkLock1"));
		Assert.NotNull(Find("LevelMarkLock2"));
		Swipe(250, 250, 150, 250);
		Assert.Equal(1, MenuControl.LevelNow);
		// One second lets the carousel settle before the tap in the middle enters the level.
		Scenes.Wait(1);
		Tap(160, 250);
		Assert.Contains("Sound: EnterSound", heard.ToString());
		// The scene change shows only after one more frame.
		Host.Frame(Scenes.Step);
		Assert.Null(Find("Background"));
		Assert.Null(Find("LevelMark1"));
	}

	[Fact]
	public void LevelCarouselStopsAtItsEndsAndALockedLevelCannotBeEntered() {
		Scenes.Menu();
		Open(MenuControl.MenuMode.MODE_LEVEL);
		// A right swipe on the first level leaves LevelNow at 0.
		Swipe(150, 250, 250, 250);
		Assert.Equal(0, MenuControl.LevelNow);
		// LevelMax + 1 left swipes are one more than the carousel can take, so LevelNow must stop
		// at LevelMax - 1.
		for (int i = 0; i < MenuControl.LevelMax + 1; i++) {
			Swipe(250, 250, 150, 250);
			Scenes.Wait(1);
		}
		Assert.Equal(MenuControl.LevelMax - 1, MenuControl.LevelNow);
		Tap(160, 250);
		// With saved data wiped, the last level is locked, so entering it plays CantSelectSound
		// and the level menu stays open.
		Assert.Contains("Sound: CantSelectSound", heard.ToString());
		Assert.NotNull(Find("LevelMark0"));
		Tap(40, 30);
		Assert.Contains("Sound: BackSound", heard.ToString());
		Host.Frame(Scenes.Step);
		Assert.Null(Find("Background"));
	}

	[Fact]
	public void AchievementListShowsItsRowsScrollsAndGoesBack() {
		// A clear time of 50 on level 0 reaches LEVEL1_60, which is reported as 100%.
		Achievement.CASE_LevelClearTime(50, 0);
		Achievement.CheckAchievement(Achievement.ACH.LEVEL1_60);
		Scenes.Menu();
		Open(MenuControl.MenuMode.MODE_ACHIEVE);
		Assert.Contains("Game Center: LEVEL1_60 100%", heard.ToString());
		Assert.Equal(1, Count("AIcon"));
		Assert.Equal(1, Count("ABackground"));
		Assert.Equal(Achievement.AchieveTitle[0], Text("AchieveTitle0"));
		Assert.EndsWith(" 90%", Text("AchieveText1"));
		// A downward drag of 100 pixels moves the first visible row from title 0 to title 2.
		Swipe(160, 200, 160, 300);
		Assert.Equal(Achievement.AchieveTitle[2], Text("AchieveTitle0"));
		Host.SetKey(KeyCode.Escape);
		// Escape works as the back button; the list is gone one frame after the back sound.
		Host.Frame(Scenes.Step);
		Assert.Contains("Sound: BackSound", heard.ToString());
		Host.Frame(Scenes.Step);
		Assert.Null(Find("AchieveTitle0"));
	}

	[Fact]
	public void AchievementListStopsAtBothEnds() {
		Scenes.Menu();
		Open(MenuControl.MenuMode.MODE_ACHIEVE);
		// An upward swipe at the top leaves the list where it is.
		Swipe(160, 300, 160, 100);
		Assert.Equal(Achievement.AchieveTitle[0], Text("AchieveTitle0"));
		// Six full-height drags are more than the list needs, so it rests with title 21 on the
		// first row and title 28 on the fifth.
		for (int i = 0; i < 6; i++) Swipe(160, 0, 160, 480);
		Assert.Equal(Achievement.AchieveTitle[21], Text("AchieveTitle0"));
		Assert.Equal(Achievement.AchieveTitle[28], Text("AchieveTitle4"));
	}

	[Fact]
	public void LoadingImageStaysThroughTheMenuChange() {
		Scenes.Menu();
		Open(MenuControl.MenuMode.MODE_LOADING);
		MenuControl.changeMenuState(MenuControl.MenuMode.MODE_MAIN, 0, 0);
		Host.Frame(Scenes.Step);
		Assert.NotNull(Find("LoadingImg"));
	}

	[Fact]
	public void ResetPopupWipesTheSavedProgress() {
		PlayerData.PlayerStageNum = 12;
		Ranking.TestInputRank("Ann", 300);
		Ranking.SetSingleStageRank("0", 500);
		Achievement.SaveAchieve();
		Scenes.Menu();
		OpenPopup();
		Assert.NotNull(Find("PopUpButton1"));
		// The button on the left at (105, 200) confirms the wipe of stage progress, level and
		// stage ranks, totals and achievement percentages.
		Tap(105, 200);
		Assert.Equal(0, PlayerData.PlayerStageNum);
		Assert.Equal(0, Ranking.GetLevelRank(0)[0]);
		Assert.Equal(0, Ranking.GetSingleStageRank("0"));
		Assert.Equal(0, Ranking.getTotalScores());
		Assert.Equal(0, Achievement.AchievePercent[0]);
		// The popup flag clears at once, but the PopUp object lasts until the next frame.
		Assert.False(MenuControl.PopUpMenuisShow);
		Host.Frame(Scenes.Step);
		Assert.Null(Find("PopUp"));
	}

	[Fact]
	public void ResetPopupHoldsTheScreenBehindAndItsCancelKeepsTheData() {
		PlayerData.PlayerStageNum = 12;
		Scenes.Menu();
		Open(MenuControl.MenuMode.MODE_LEVEL);
		OpenPopup();
		// While the popup is up, the swipe must not move the carousel behind it.
		Swipe(250, 250, 150, 250);
		Assert.Equal(0, MenuControl.LevelNow);
		// The button on the right cancels and keeps the saved stage number.
		Tap(215, 200);
		Assert.Equal(12, PlayerData.PlayerStageNum);
		Assert.False(MenuControl.PopUpMenuisShow);
	}

	[Fact]
	public void MenuMusicPlaysAtStartAndEffectsWhenAsked() {
		Scenes.Menu();
		Assert.Contains("Sound: SoundController", heard.ToString());
		MenuSoundController.PlaySound(MenuSoundController.SOUND_CLICK);
		Assert.Contains("Sound: ClickSound", heard.ToString());
	}

	[Fact]
	public void MusicAndEffectsOffStaySilent() {
		PlayerData.BGMenable = false;
		PlayerData.Effectenable = false;
		Scenes.Menu();
		MenuSoundController.PlaySound(MenuSoundController.SOUND_CLICK);
		Assert.DoesNotContain("Sound:", heard.ToString());
	}

	// Rankings

	[Fact]
	public void LevelRankingKeepsTheHighestFirst() {
		// TestInputRank writes to the level in LevelNow, so level 0 stays empty.
		MenuControl.LevelNow = 2;
		Ranking.TestInputRank("Ann", 300);
		Ranking.TestInputRank("Bob", 500);
		Ranking.TestInputRank("Cid", 400);
		Assert.Equal(new[] { 500, 400, 300, 0 }, Ranking.GetLevelRank(2).Take(4));
		// Empty slots read as score 0 and name "".
		Assert.Equal(new[] { "Bob", "Cid", "Ann", "" }, Ranking.GetLevelRankString(2).Take(4));
		Assert.Equal(0, Ranking.GetLevelRank(0)[0]);
	}

	[Fact]
	public void LevelRankingPutsTiesBelowDropsTheEleventhAndSavesNoZero() {
		// A score of 0 is not stored.
		Ranking.SetLevelRank(0, "Zero", 0);
		Assert.Equal("", Ranking.GetLevelRankString(0)[0]);
		for (int i = 1; i <= 10; i++) Ranking.SetLevelRank(0, "P" + i, i * 10);
		// Ten entries hold 100 down to 10. The tie at 50 goes below P5, giving slots 5 to 7 as P5,
		// Tie, P4, and pushes P1 (10) out, so slot 9 holds 20.
		Ranking.SetLevelRank(0, "Tie", 50);
		string[] names = Ranking.GetLevelRankString(0);
		Assert.Equal(new[] { "P5", "Tie", "P4" }, names.Skip(5).Take(3));
		Assert.DoesNotContain("P1", names);
		Assert.Equal(20, Ranking.GetLevelRank(0)[9]);
	}

	[Fact]
	public void StageKeepsItsBestAndTotalsGrowByTheGain() {
		MenuControl.LevelNow = 1;
		// The total grows only by each gain: 500, then +300 to 800, then nothing for 300, then
		// +200 for stage 13, which makes 1000. LevelNow 1 files this under level 1.
		Ranking.SetSingleStageRank("12", 500);
		Ranking.SetSingleStageRank("12", 800);
		Ranking.SetSingleStageRank("12", 300);
		Ranking.SetSingleStageRank("13", 200);
		Assert.Equal(800, Ranking.GetSingleStageRank("12"));
		Assert.Equal(1000, Ranking.getTotalScores());
		Assert.Equal(1000, Ranking.getLevelScores(1));
		Assert.Equal(0, Ranking.getLevelScores(0));
		// SetStageRank keeps a single best, so 600 does not replace 700.
		Ranking.SetStageRank("12", 700);
		Ranking.SetStageRank("12", 600);
		Assert.Equal(new[] { 700 }, Ranking.GetStageRank("12"));
	}

	[Fact]
	public void ClearTimesAndBeatenRecordsFeedTheAchievements() {
		MenuControl.LevelNow = 1;
		StateControl.Timer = 95;
		Ranking.SetSingleStageRank("10", 500);
		Ranking.SetSingleStageRank("10", 600);
		// The mode changes between calls, so only the last two records are set under mode 1.
		MenuControl.GameMode = 1;
		Ranking.SetSingleStageRank("11", 500);
		Ranking.SetSingleStageRank("10", 700);
		Assert.Equal(10, Achievement.AchievePercent[(int)Achievement.ACH.RECORD_10]);
		Assert.Equal(new[] { 100, 100, 100, 80, 40 }, Achievement.AchievePercent.Skip(5).Take(5));
		Assert.Equal(0, Achievement.AchievePercent[0]);
	}

	// Stage scene

	[Fact]
	public void SourcesFollowTheSoundSettingsWhenTheyStart() {
		PlayerData.BGMenable = false;
		PlayerData.Effectenable = false;
		Scenes.Stage();
		Assert.False(Find("BGM").audio.enabled);
		Assert.False(Find("SE").audio.enabled);
	}

	[Fact]
	public void PlayerPicksUpAStar() {
		Scenes.Stage();
		GameObject star = Find("Star0");
		Enter("Star0", "Player");
		Assert.Equal(1, StateControl.StarCount);
		// ItemGet appears at the star's position.
		Assert.Equal(star.transform.position, Find("ItemGet").transform.position);
		Host.Frame(Scenes.Step);
		// Unity's == reports a destroyed object as null, which Assert.Null would not see.
		Assert.True(star == null);
	}

	[Fact]
	public void NoPickupByAnotherObjectOrAfterGameOver() {
		Scenes.Stage();
		// A trigger from a block does not count, and after game over the player's trigger does not
		// either.
		Enter("Star0", "Block0");
		StateControl.isGameOver = true;
		Enter("Star1", "Player");
		Host.Frame(Scenes.Step);
		Assert.Equal(0, StateControl.StarCount);
		Assert.NotNull(Find("Star0"));
		Assert.NotNull(Find("Star1"));
		Assert.Null(Find("ItemGet"));
	}

	[Fact]
	public void SnapshotIsTheCameraViewInGray() {
		Scenes.Stage();
		Color[] pixels = ((Texture2D)Find("GrayScale").renderer.material.mainTexture).GetPixels();
		float gray = Camera.main.backgroundColor.grayscale;
		Assert.Equal(256 * 256, pixels.Length);
		Assert.All(pixels.Distinct(), p => Assert.Equal(new Color(gray, gray, gray, 1), p));
		// The camera's target texture is back to none after the snapshot.
		Assert.Null(Camera.main.targetTexture);
		Texture2D texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
		texture.SetPixels(new[] { new Color(1, 0, 0, 0.5f) });
		GrayScaleEffect.MakeGrayScale(texture);
		// Pure red at alpha 0.5 becomes 0.299 on each channel (1 × 0.299 + 0 × 0.587 + 0 × 0.114),
		// and its alpha is kept.
		Assert.Equal(new Color(0.299f, 0.299f, 0.299f, 0.5f), texture.GetPixels()[0]);
	}

	[Fact]
	public void OpeningRunsThroughComicTutorialAndTitleIntoTheGame() {
		Scenes.Stage();
		Scenes.Wait(0.1f);
		Assert.NotNull(Find("ComicOPPage0"));
		Scenes.Wait(4);
		Assert.Null(Find("ComicOPPage1"));
		Assert.Equal("Tutorial/D0", Shown("TutorialTex"));
		WinLoseControl.setTutorialNext();
		Assert.Equal("Tutorial/D0_1", Shown("TutorialTex"));
		WinLoseControl.setTutorialNext();
		Assert.Null(Find("DisplayTutorial"));
		// GetComponentsInChildren lists the root's own renderer first, so Skip(1) leaves the three
		// title pieces.
		Assert.Equal(new[] { "NumImg1", "OtherImg", "NumImg1" }, Find("TitleFont").GetComponentsInChildren<Renderer>().Skip(1).Select(r => r.material.mainTexture.name));
		Scenes.Wait(3.1f);
		Assert.Null(Find("DisplayStart"));
		float timer = StateControl.Timer;
		Scenes.Wait(1);
		// The timer counts down once the start display has gone.
		Assert.True(StateControl.Timer < timer);
	}

	[Fact]
	public void LaterLevelOpensWithItsIntroAndCountsDownWhenAsked() {
		MenuControl.LevelNow = 1;
		WinLoseControl.willCountDown = true;
		Scenes.Stage();
		Scenes.Wait(0.1f);
		Assert.NotNull(Find("LevelStartPage0"));
		Assert.Null(Find("ComicOPPage0"));
		Scenes.Wait(4);
		Assert.Null(Find("DisplayTutorial"));
		Assert.NotNull(Find("DisplayStart"));
		GameObject plane = Find("GoPlane");
		Vector3 rest = plane.transform.position;
		Scenes.Wait(3.5f);
		// After 3.5 s with willCountDown set, the countdown is on CountDownTexture2 and the game
		// is still paused.
		Assert.Equal("CountDownTexture2", Shown("GoPlane"));
		Assert.True(StateControl.isGamePause);
		// A countdown stopped by a reset leaves the plane where it rests.
		WinLoseControl.resetState();
		Assert.Equal(rest, plane.transform.position);
	}

	[Fact]
	public void StageClearEndsInTheScoreTallyThatATapFinishes() {
		MenuControl.GameMode = 1;
		StageRunning();
		StateControl.StarCount = StateControl.StarMax;
		StateControl.isGameOver = true;
		WinLoseControl.setBreakBlock();
		// One frame after setBreakBlock, every item under MapData.Items and the back decoration
		// are gone.
		Host.Frame(Scenes.Step);
		Assert.Equal(0, MapData.Items.transform.childCount);
		Assert.Null(Find("BackDecoration0"));
		Scenes.Wait(1);
		Assert.Equal(-14, Find("Block0").transform.position.z);
		Scenes.Wait(3.5f);
		Assert.NotNull(Find("DisplayWinPerfect"));
		Scenes.Wait(2.1f);
		Assert.NotNull(Find("DisplayScore"));
		Assert.Null(Find("DisplayWin"));
		// Number objects are named after their value; before the tap the total has not been shown.
		Assert.Null(Find("Num" + StateControl.TotalScore));
		// A tap ends the tally early, shows both scores and the new-record mark, and clears
		// isScoring.
		Tap(160, 240);
		Assert.NotNull(Find("Num" + StateControl.SecScore));
		Assert.NotNull(Find("Num" + StateControl.TotalScore));
		Assert.NotNull(Find("ScoreNewRecord"));
		Assert.False(WinLoseControl.isScoring);
	}

	[Fact]
	public void GameModeZeroEndsTheWinWithItsButtons() {
		// GameMode is back at its first value here, and that path ends the win with buttons in
		// place of a score tally.
		StageRunning();
		StateControl.isGameOver = true;
		WinLoseControl.setWin();
		Scenes.Wait(2.1f);
		Assert.NotNull(Find("DisplayWinButton"));
		Assert.Null(Find("DisplayScore"));
		Assert.Null(Find("DisplayWinPerfect"));
	}

	[Fact]
	public void AReachedAchievementIsShownOnce() {
		Screen.height = 960;
		StageRunning();
		Achievement.CASE_LevelClearTime(50, 0);
		WinLoseControl.setWin();
		Scenes.Wait(1.5f);
		Transform title = Find("AchTitle").transform;
		Assert.Equal(Achievement.AchieveTitle[0], title.GetComponent<GUIText>().text);
		Assert.Equal("AchIconTex0", Shown("AchIcon"));
		// The achievement display has left by five seconds, and the loss that follows does not
		// show the same achievement again.
		Scenes.Wait(5);
		Assert.Null(Find("DisplayAch"));
		WinLoseControl.setLose();
		Host.Frame(Scenes.Step);
		Assert.Null(Find("DisplayAch"));
		Achievement.LoadAchieve();
		// The reached state was saved and reloads.
		Assert.True(Achievement.AchieveEnable[0]);
		// On a taller screen every win moves the title from its resting place by the same amount,
		// also after a win stopped by a reset.
		WinLoseControl.setWin();
		Assert.Equal(0.65f, title.position.y, 4);
		WinLoseControl.resetState();
		WinLoseControl.setWin();
		Assert.Equal(0.65f, title.position.y, 4);
		Assert.Equal(-0.0025f, title.GetChild(0).localPosition.y, 5);
	}

	[Fact]
	public void TimeRunningOutLosesWithTheReachedAchievements() {
		StageRunning();
		Achievement.CASE_LevelClearTime(50, 0);
		// With 0.05 s left, half a second of frames ends the game as a loss that still shows the
		// reached achievement.
		StateControl.Timer = 0.05f;
		Scenes.Wait(0.5f);
		Assert.True(StateControl.isGameOver);
		Assert.NotNull(Find("DisplayLose"));
		Assert.Equal("AchIconTex0", Shown("AchIcon"));
	}

	[Fact]
	public void PauseShowsItsOverlayOverTheGrayAndHidesIt() {
		Scenes.Stage();
		// Pausing adds the gray layer under the pause display, and unpausing removes both.
		WinLoseControl.setPause(true);
		Assert.NotNull(Find("DisplayPause"));
		Assert.NotNull(Find("DisplayGray"));
		WinLoseControl.setPause(false);
		Assert.Null(Find("DisplayPause"));
		Assert.Null(Find("DisplayGray"));
	}

	[Fact]
	public void EndingsShowTheirPagesAndStayOnTheLast() {
		StageRunning();
		WinLoseControl.showComic(1);
		Assert.NotNull(Find("DisplayBlack"));
		// Six seconds move the ending from page 0 to page 1.
		Scenes.Wait(6);
		Assert.NotNull(Find("ComicEDPage1"));
		Assert.Null(Find("ComicEDPage0"));
		// A new ending replaces the pages of the previous one.
		WinLoseControl.showComic(4);
		Assert.Null(Find("ComicEDPage1"));
		Assert.NotNull(Find("ComicTEDPage0"));
		WinLoseControl.showComic(5);
		Assert.NotNull(Find("LiteEnding"));
		Assert.Null(Find("ComicTEDPage0"));
	}

	[Fact]
	public void ResetStopsTheShowsAndHidesEveryOverlay() {
		MenuControl.StageNow = 1;
		Scenes.Stage();
		Scenes.Wait(0.5f);
		Assert.NotNull(Find("DisplayStart"));
		WinLoseControl.setPause(true);
		// Reset puts the volume back to 1 and leaves the game paused, with the start, pause and
		// gray displays gone.
		AudioListener.volume = 0;
		WinLoseControl.resetState();
		Scenes.Wait(3);
		Assert.Null(Find("DisplayStart"));
		Assert.Null(Find("DisplayPause"));
		Assert.Null(Find("DisplayGray"));
		Assert.True(StateControl.isGamePause);
		Assert.Equal(1, AudioListener.volume);
	}
}
