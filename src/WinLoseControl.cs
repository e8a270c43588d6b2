/*
 * Runs the overlays around one round of play: the opening or level animation, tutorial pages, the
 * start countdown, the stage-clear block break with fireworks, the win and lose panels with
 * achievement popups, the score tally and the pause panel. The static methods forward through
 * SendMessage to the component on the object named WINLOSE, which Start finds, so they work only
 * after that Start. Most timed steps are coroutines on this component, and both ResetStateLocal
 * and drawScoreLocal call StopAllCoroutines, which cancels any sequence in progress.
 */
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;

public class WinLoseControl : MonoBehaviour {
	/// <summary>
	/// True while setScoreLocal runs its tally; ScoreScreenButton polls only while it holds, and
	/// drawScoreLocal or the end of the tally clears it.
	/// </summary>
	public static bool isScoring = false;
	public GameObject DisplayScore;
	public GameObject ScorePerfect;
	public GameObject ScoreFont;	
	public GameObject TitleFont;
	public GameObject BonusFont;
	public GameObject ScoreTitle;
	private DrawScoreFont Font;
	public GameObject ScoreNewRecord;
	/// <summary>
	/// Entries 0 to 2 are the star icons shown by StarCount, entry 3 the icon of the rotate row.
	/// </summary>
	public GameObject[] ScoreItemIcon = new GameObject[4];
	/// <summary>
	/// Rows whose y and z place the numbers BasicScore, SecScore, StarScore, RotateScore, the
	/// perfect bonus and TotalScore in that order, so index 5 is read.
	/// </summary>
	public GameObject[] ScoreName = new GameObject[5];
	/// <summary>
	/// The x at which every tallied number is drawn.
	/// </summary>
	public float ScoreOff = 3;
	public Texture[] ScoreTitleImg = new Texture[MenuControl.LevelMax];
	public GameObject DisplayStart;
	public GameObject GoPlane;
	/// <summary>
	/// Entry 0 shows under the level title, 1 to 5 are the countdown steps, 6 is the last frame
	/// that scales in before play starts.
	/// </summary>
	public Texture[] CountDownTexture = new Texture[7];
	public GameObject DisplayComic;
	public GameObject DisplayTutorial;
	public GameObject TutorialTex;
	public Texture[] ComicImg = new Texture[2];
	public GameObject DisplayWin;
	public GameObject DisplayWinText;
	public GameObject DisplayWinPerfect;
	public GameObject DisplayWinButton;
	public GameObject DisplayLose;
	public GameObject DisplayBlack;
	public GameObject DisplayGray;
	public GameObject DisplayPause;
	public GameObject DisplayAch;
	public GameObject AchIcon;
	public Texture[] AchIconTex;
	public GUIText AchTitle;
	/// <summary>
	/// Found by name in Start; the static forwarders other than resetState need it set.
	/// </summary>
	private static GameObject WINLOSE;
	public ComicAnimationOP op;
	public ComicAnimationED ed;
	public ComicAnimationTED ted;
	public LevelStartAnimation dur;
	public GameObject LiteEnding;
	/// <summary>
	/// Resting places of the countdown plane, the achievement title and its child, which the
	/// countdown and the win move for a while.
	/// </summary>
	private Vector3 GoPlaneRest, AchTitleRest, AchTitleChildRest;
	void Start() {
		WINLOSE = GameObject.Find("WINLOSE");
		Font = ScoreFont.GetComponent<DrawScoreFont>();
		GoPlaneRest = GoPlane.transform.localPosition;
		AchTitleRest = AchTitle.transform.position;
		AchTitleChildRest = AchTitle.transform.GetChild(0).localPosition;
	}
	/// <summary>
	/// Suffix of the next tutorial page: 1 once the first page shows, then raised by each page
	/// loaded.
	/// </summary>
	private int tutorialNext;
	/// <summary>
	/// Each static method here sends the name of its Local counterpart to WINLOSE;
	/// DontRequireReceiver keeps Unity from logging an error when no component there has that
	/// method.
	/// </summary>
	public static void setTutorial() {
		WINLOSE.SendMessage("setTutorialLocal", SendMessageOptions.DontRequireReceiver);
	}
	public static void setComic() {
		WINLOSE.SendMessage("setComicLocal", SendMessageOptions.DontRequireReceiver);
	}
	public static void showComic(int num) {
		WINLOSE.SendMessage("showComicLocal", num, SendMessageOptions.DontRequireReceiver);
	}
	public static void setTutorialNext() {
		WINLOSE.SendMessage("setTutorialNextLocal", SendMessageOptions.DontRequireReceiver);
	}
	public static void setStart() {
		WINLOSE.SendMessage("setStartLocal", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Read by setStartLocal: true gives a silent two-second title and, in a GameMode of 1 or less,
	/// the five-step countdown; false plays the start sound twice with no countdown.
	/// </summary>
	public static bool willCountDown;
	public static void setBreakBlock() {
		WINLOSE.SendMessage("BreakBlockLocal", SendMessageOptions.DontRequireReceiver);
	}
	public static void setWin() {
		WINLOSE.SendMessage("setWinLocal", SendMessageOptions.DontRequireReceiver);
	}
	public static void setLose() {
		WINLOSE.SendMessage("setLoseLocal", SendMessageOptions.DontRequireReceiver);
	}
	public static void setPause(bool show) {
		WINLOSE.SendMessage("setPauseLocal", show, SendMessageOptions.DontRequireReceiver);
	}
	public static void jumpScoreAni() {
		WINLOSE.SendMessage("drawScoreLocal", SendMessageOptions.DontRequireReceiver);
	}
	public static void resetState() {
		if (WINLOSE!= null) WINLOSE.SendMessage("ResetStateLocal", SendMessageOptions.DontRequireReceiver);
	}
	public void setTutorialNextLocal() {
		// The path joins the tutorial number and page suffix, e.g. TutorialNum 3 with tutorialNext
		// 2 loads Tutorial/D3_2; the first missing page ends the tutorial.
		Texture temp = Resources.Load("Tutorial/D"+DrawTutorial_Tex.TutorialNum[MenuControl.getTotalNow()]+"_"+tutorialNext) as Texture;
		if (temp != null) {
			TutorialTex.renderer.material.mainTexture = temp;
			tutorialNext++;
		} else {
			// ResetStateLocal runs at once through SendMessage and stops this component's
			// coroutines, so it must come before setStart or it would cancel the start sequence.
			resetState();
			setStart();
		}
	}
	public void setComicLocal() {
		// Stage 0 plays an animation first, case 0 when LevelNow is 0 and case 3 for any other
		// level; later stages go straight to the tutorial.
		if (MenuControl.StageNow == 0) {
			switch(MenuControl.LevelNow) {
			case 0:
				showComicLocal(0);
				break;
			default:
				showComicLocal(3);
				break;
			}
		} else {
			setTutorial();
		}
	}
	/// <summary>
	/// num picks the sequence: 0, 1 and 4 start op, ed and ted over DisplayBlack, 2 activates
	/// DisplayComic, 3 starts dur, 5 shows LiteEnding; cases 1, 4 and 5 reset first, and any other
	/// value does nothing.
	/// </summary>
	public void showComicLocal(int num) {
		switch (num) {
		case 0:
			DisplayBlack.active = true;
			op.gameObject.active = true;
			op.StartAni();
			break;
		case 1:
			resetState();
			DisplayBlack.active = true;
			ed.gameObject.active = true;
			ed.StartAni();
			break;
		case 2:
			DisplayComic.active = true;
			break;
		case 3:
			dur.gameObject.active = true;
			dur.StartAni();
			break;
		
		case 4:
			resetState();
			DisplayBlack.active = true;
			ted.gameObject.active = true;
			ted.StartAni();
			break;
			
		case 5:
			resetState();
			LiteEnding.SetActiveRecursively(true);
			break;
		}
	}
	/// <summary>
	/// Shows the first tutorial page over the gray overlay, or calls setStart instead when
	/// tutorials are off, the total index is at or past TotalMax, its TutorialNum is negative, or
	/// no first page exists.
	/// </summary>
	public void setTutorialLocal() {
		DisplayComic.SetActiveRecursively(false);
		if (!PlayerData.TutorialEnable) {
			setStart();
			return;
		}
		// The range test comes first so that || skips indexing TutorialNum with an out-of-range
		// index.
		if (MenuControl.getTotalNow() >= MenuControl.TotalMax || DrawTutorial_Tex.TutorialNum[MenuControl.getTotalNow()] < 0) {
			setStart();
			return;
		}
		Texture temp = Resources.Load("Tutorial/D"+DrawTutorial_Tex.TutorialNum[MenuControl.getTotalNow()]) as Texture;
		if (temp != null) {
			tutorialNext = 1;
			TutorialTex.renderer.material.mainTexture = temp;
			DisplayGray.active = true;
			DisplayTutorial.SetActiveRecursively(true);
		} else {
			setStart();
		}
	}
	/// <summary>
	/// Without willCountDown the title shows with the start sound at 0 and 1 seconds, then the
	/// final frame for 1 second, 3 seconds in all. With it and a GameMode of 1 or less: 2 silent
	/// seconds, five 1-second steps, then the final frame, 8 seconds. StaticGameStart is called
	/// only at the end.
	/// </summary>
	public IEnumerator setStartLocal() {
		StateControl.StartGame();
		DisplayGray.active = true;
		DisplayStart.SetActiveRecursively(true);
		// Draws level and stage 1-based on each side of DrawOther, e.g. LevelNow 0 and StageNow 2
		// show 1 and 3.
		TitleFont.GetComponent<DrawScoreFont>().DrawNum(MenuControl.LevelNow+1,new Vector3(-0.35f,3.2f,-1.2f),false);
		TitleFont.GetComponent<DrawScoreFont>().DrawOther(new Vector3(0f,3.2f,-1.2f));
		TitleFont.GetComponent<DrawScoreFont>().DrawNum(MenuControl.StageNow+1,new Vector3(0.35f,3.2f,-1.2f),false);
		GoPlane.renderer.material.mainTexture = CountDownTexture[0];
		if (!willCountDown) {
			if (PlayerData.Effectenable) DisplayStart.audio.Play();
			yield return new WaitForSeconds(1);
			if (PlayerData.Effectenable) DisplayStart.audio.Play();
			yield return new WaitForSeconds(1);
		} else {
			yield return new WaitForSeconds(2);
		}
		DisplayGray.active = false;
		StateControl.isGameOver = false;
		StateControl.isGamePause = true;
		if (MenuControl.GameMode <= 1 && willCountDown) {
			if (PlayerData.Effectenable) DisplayStart.audio.Play();
			// The plane sits 5 units forward only during steps 1 to 5.
			GoPlane.transform.position += Vector3.forward * 5;
			GoPlane.renderer.material.mainTexture = CountDownTexture[1];
			yield return new WaitForSeconds(1);
			if (PlayerData.Effectenable) DisplayStart.audio.Play();
			GoPlane.renderer.material.mainTexture = CountDownTexture[2];
			yield return new WaitForSeconds(1);
			if (PlayerData.Effectenable) DisplayStart.audio.Play();
			GoPlane.renderer.material.mainTexture = CountDownTexture[3];
			yield return new WaitForSeconds(1);
			if (PlayerData.Effectenable) DisplayStart.audio.Play();
			GoPlane.renderer.material.mainTexture = CountDownTexture[4];
			yield return new WaitForSeconds(1);
			if (PlayerData.Effectenable) DisplayStart.audio.Play();
			GoPlane.renderer.material.mainTexture = CountDownTexture[5];
			yield return new WaitForSeconds(1);
			GoPlane.transform.position -= Vector3.forward * 5;
		}
		if (PlayerData.Effectenable) GoPlane.audio.Play();
		GoPlane.renderer.material.mainTexture = CountDownTexture[6];
		// Grows the plane from unit scale to its set scale over the 1 second before play starts.
		iTween.ScaleFrom(GoPlane,Vector3.one,1f);
		yield return new WaitForSeconds(1);
		StateControl.StaticGameStart();
		DisplayStart.SetActiveRecursively(false);
	}
	/// <summary>
	/// Clears items, hides four back decorations and sends each block 14 units back while spinning
	/// 240 degrees, one every 0.1 seconds. A second later it schedules setWin 2.8 seconds ahead and
	/// spawns 25 fireworks at random gaps, so the win panel can open while fireworks still spawn.
	/// </summary>
	public IEnumerator BreakBlockLocal() { 
		GameObject.Find("GameClear").transform.position -= Vector3.up * 5;
		foreach(Transform child in MapData.Items.transform) {
			Destroy(child.gameObject);
		}
		for(int m=0;m<4;m++) {
			MapData.BackDecoration[m].active = false;
		}
		foreach(Transform child in MapData.Blocks.transform) {
			// Only children named with the BlockName prefix fly away; the rest stay.
			if (!child.name.StartsWith(MapData.BlockName)) continue;
			iTween.MoveTo(child.gameObject,iTween.Hash("position",child.gameObject.transform.position - Vector3.forward * 14,"time",1.2f,"easetype",iTween.EaseType.easeInCirc));
			iTween.RotateAdd(child.gameObject,iTween.Hash("y",240f,"time",3f,"easetype",iTween.EaseType.linear));
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(1f);
		StartCoroutine(breakBlockNext());
		WinEffect.StartPlay = false;
		GameObject FireParent = new GameObject("FireParent");
		for(int i=0;i<25;i++) {
			// The int overload excludes its upper bound, so num is 0 to 3 and Fireworks needs four
			// entries.
			int num = Random.Range(0,4);
			GameObject temp = Instantiate(Fireworks[num], new Vector3(Random.Range(-3.8f,3.6f),3.6f,Random.Range(-0.2f,6.7f)), Quaternion.identity) as GameObject;
			temp.transform.parent = FireParent.transform;
			// Every firework sits under FireParent, so the one Destroy at the end removes them
			// all.
			temp.transform.localScale = Vector3.one * Random.Range(0.8f,5.4f);
			temp.active = true;
			yield return new WaitForSeconds(Random.Range(0.05f,0.3f));
		}
		yield return new WaitForSeconds(1.2f);
		GameObject.Destroy(FireParent);
		PlayerControl.control.STATEANIs[5].transform.localScale = Vector3.one;
	}
	public IEnumerator breakBlockNext() {
		yield return new WaitForSeconds(2.8f);
		setWin();
	}
	public static bool isShowPause;
	public static int BestScorePre;
	public GameObject[] Fireworks;
	/// <summary>
	/// Shows the win panel and, if perfect, grows the perfect badge and shakes the camera; then
	/// shows a 2.6-second popup for each achievement CheckAchievement reports. Two seconds later it
	/// starts the tally when GameMode is 1 or more, or shows the win buttons otherwise.
	/// </summary>
	public IEnumerator setWinLocal() {
		DisplayWin.SetActiveRecursively(true);
		// Shifts the achievement title toward the screen centre by how far the screen height
		// differs from the default. For example, with a default height of 480 and a screen height
		// of 960 the factor is 1 - 0.5 = 0.5, and a title at y 0.9 moves by -0.2 to 0.7. The shift
		// starts from the title's resting place on every win.
		AchTitle.transform.position = AchTitleRest;
		float shiftY = (0.5f-AchTitle.transform.position.y) * (1-(PlayerData.DefaultScreenSize.y/PlayerData.ScreenHeight));
		float shiftX = (0.5f-AchTitle.transform.position.x) * (1-(PlayerData.DefaultScreenSize.y/PlayerData.ScreenHeight));
		AchTitle.transform.position = new Vector3(AchTitle.transform.position.x + shiftX,AchTitle.transform.position.y + shiftY, AchTitle.transform.position.z);
		// The child offset is scaled by default/actual height here and multiplied back by the
		// inverse at the end of setWinLocal. If the coroutine is stopped in between, the offset
		// stays scaled until the next win scales it from its resting offset again.
		AchTitle.transform.GetChild(0).localPosition = AchTitleChildRest * (PlayerData.DefaultScreenSize.y/PlayerData.ScreenHeight);
		if (!StateControl.isPerfect()) {
			DisplayWinPerfect.active = false;
		} else {
			iTween.ScaleFrom(DisplayWinPerfect,iTween.Hash("scale",new Vector3(24,1,6),"time",0.6f));
			iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount",Vector3.one*0.2f,"time",0.5f,"delay",0.4f));
		}
		bool isfirst = true;
		Achievement.SaveAchieve();
		// Every achievement index is checked, so AchIconTex and AchieveTitle must hold at least
		// AchievementMax entries.
		for (int i = 0; i < AchievementController.AchievementMax; i++) {
			if (Achievement.CheckAchievement((Achievement.ACH)i)) {
				// isfirst limits the 1-second pause to the first popup found.
				if (isfirst) yield return new WaitForSeconds(1);
				isfirst = false;
				DisplayAch.active = true;
				DisplayAch.renderer.material.color = new Color(0,0,0,0.7f);

				iTween.FadeFrom(DisplayAch,0,0.3f);
				yield return new WaitForSeconds(0.3f);
				DisplayAch.SetActiveRecursively(true);
				AchIcon.renderer.material.mainTexture = AchIconTex[i];
				AchTitle.text = Achievement.AchieveTitle[i];
				yield return new WaitForSeconds(2f);
				// Children hide first and the backdrop alone is switched back on, so only it fades
				// out over 0.3 seconds.
				DisplayAch.SetActiveRecursively(false);
				DisplayAch.active = true;
				iTween.FadeTo(DisplayAch,0,0.3f);
				yield return new WaitForSeconds(0.3f);

				DisplayAch.active = false;
			}
		}

		yield return new WaitForSeconds(0.8f);
		WinEffect.StartPlay = false;
		yield return new WaitForSeconds(1.2f);
		// A GameMode below 1 ends at the win buttons; higher modes go on to the tally, which hides
		// the win panel.
		if (MenuControl.GameMode >= 1) {
			StartCoroutine(setScoreLocal());
		} else {
			DisplayWinButton.SetActiveRecursively(true);
		}
		AchTitle.transform.GetChild(0).localPosition *= (PlayerData.ScreenHeight/PlayerData.DefaultScreenSize.y);
	}
	/// <summary>
	/// Shows the lose panel fading in over 0.5 seconds and the same achievement popups as a win,
	/// with no opening pause and no tally.
	/// </summary>
	public IEnumerator setLoseLocal() {
		DisplayLose.SetActiveRecursively(true);
		Renderer[] list = DisplayLose.GetComponentsInChildren<Renderer>();
		foreach (Renderer l in list) {
			// _Color is set to opaque white first so each FadeFrom, which runs from alpha 0 up to
			// the current alpha, ends fully visible.
			l.material.SetColor("_Color", new Color(1,1,1,1));
			iTween.FadeFrom(l.gameObject,0,0.5f);
		}
		Achievement.SaveAchieve();
		for (int i = 0; i < AchievementController.AchievementMax; i++) {
			if (Achievement.CheckAchievement((Achievement.ACH)i)) {
				DisplayAch.active = true;
				DisplayAch.renderer.material.color = new Color(0,0,0,0.7f);
				
				iTween.FadeFrom(DisplayAch,0,0.3f);
				yield return new WaitForSeconds(0.3f);
				DisplayAch.SetActiveRecursively(true);
				AchIcon.renderer.material.mainTexture = AchIconTex[i];
				AchTitle.text = Achievement.AchieveTitle[i];
				yield return new WaitForSeconds(2f);
				DisplayAch.SetActiveRecursively(false);
				DisplayAch.active = true;
				iTween.FadeTo(DisplayAch,0,0.3f);
				yield return new WaitForSeconds(0.3f);
				DisplayAch.active = false;
				Debug.Log("Achievement Enable: "+i);
			}
		}
	}
	/// <summary>
	/// Hides the win panel, then counts up each row with pauses between, popping in one star icon
	/// per star up to three, and badges a new record at the end. A touch release at any point jumps
	/// to drawScoreLocal.
	/// </summary>
	public IEnumerator setScoreLocal() {
		DisplayWin.active = false;
		DisplayWinText.active = false;
		DisplayWinPerfect.active = false;
		ScoreTitle.renderer.material.mainTexture = ScoreTitleImg[MenuControl.LevelNow];
		DisplayScore.SetActiveRecursively(true);
		// Set before ScoreScreenButton starts, whose loop would end on its first test otherwise.
		isScoring = true;
		StartCoroutine(ScoreScreenButton());
		for (int i = 0; i < ScoreItemIcon.Length; i++) {
			ScoreItemIcon[i].active = false;
		}
		ScoreNewRecord.active = false;
		ScorePerfect.active = StateControl.isPerfect();
		TitleFont.GetComponent<DrawScoreFont>().DrawNum(MenuControl.LevelNow+1,new Vector3(-0.35f,4.2f,6.1f),false);
		TitleFont.GetComponent<DrawScoreFont>().DrawOther(new Vector3(0f,4.2f,6.1f));
		TitleFont.GetComponent<DrawScoreFont>().DrawNum(MenuControl.StageNow+1,new Vector3(0.35f,4.2f,6.1f),false);
		BonusFont.GetComponent<DrawScoreFont>().DrawNum(BestScorePre,new Vector3(3f,4.3f,7.4f),true);
		if (PlayerData.Effectenable) DisplayScore.audio.Play();
		// StartCoroutine is called on this component, so each count-up belongs to it and
		// StopAllCoroutines in drawScoreLocal halts it too.
		if (isScoring)	StartCoroutine(Font.DrawCountNum(StateControl.BasicScore,new Vector3(ScoreOff,ScoreName[0].transform.position.y,ScoreName[0].transform.position.z),0.03f));
		yield return new WaitForSeconds(0.5f);
		if (isScoring)	StartCoroutine(Font.DrawCountNum(StateControl.SecScore,new Vector3(ScoreOff,ScoreName[1].transform.position.y,ScoreName[1].transform.position.z),0.03f));
		// A StarCount of 3 or more shows all three icons; 0 shows none while StarScore still
		// counts.
		if (StateControl.StarCount > 0 && isScoring) {
			yield return new WaitForSeconds(0.1f);
			ScoreItemIcon[0].active = true;
			iTween.ColorFrom(ScoreItemIcon[0],iTween.Hash("a",0f,"time",0.4f));
			iTween.ScaleFrom(ScoreItemIcon[0],iTween.Hash("scale",new Vector3(6,1,6),"time",0.4f));
			yield return new WaitForSeconds(0.3f);
			ItemGetAnimation.GetItem(ScoreItemIcon[0].transform.position);
		}
		if (StateControl.StarCount > 1 && isScoring) {
			yield return new WaitForSeconds(0.1f);
			ScoreItemIcon[1].active = true;
			iTween.ColorFrom(ScoreItemIcon[1],iTween.Hash("a",0f,"time",0.4f));
			iTween.ScaleFrom(ScoreItemIcon[1],iTween.Hash("scale",new Vector3(6,1,6),"time",0.4f));
			yield return new WaitForSeconds(0.3f);
			ItemGetAnimation.GetItem(ScoreItemIcon[1].transform.position);
		}

		if (StateControl.StarCount > 2 && isScoring) {
			yield return new WaitForSeconds(0.1f);
			ScoreItemIcon[2].active = true;
			iTween.ColorFrom(ScoreItemIcon[2],iTween.Hash("a",0f,"time",0.4f));
			iTween.ScaleFrom(ScoreItemIcon[2],iTween.Hash("scale",new Vector3(6,1,6),"time",0.4f));
			yield return new WaitForSeconds(0.3f);
			ItemGetAnimation.GetItem(ScoreItemIcon[2].transform.position);
		}
		yield return new WaitForSeconds(0.2f);
		if (isScoring)	StartCoroutine(Font.DrawCountNum(StateControl.StarScore,new Vector3(ScoreOff,ScoreName[2].transform.position.y,ScoreName[2].transform.position.z),0.03f));
		yield return new WaitForSeconds(0.5f);
		ScoreItemIcon[3].active = true;
		yield return new WaitForSeconds(0.1f);
		BonusFont.GetComponent<DrawScoreFont>().DrawNum(StateControl.RotateCount,ScoreName[3].transform.position + Vector3.right*1.765f,true);
		if (isScoring)	StartCoroutine(Font.DrawCountNum(StateControl.RotateScore,new Vector3(ScoreOff,ScoreName[3].transform.position.y,ScoreName[3].transform.position.z),0.03f));
		yield return new WaitForSeconds(0.5f);
		if (isScoring && StateControl.isPerfect()) {
			StartCoroutine(Font.DrawCountNum(1000,new Vector3(ScoreOff,ScoreName[4].transform.position.y,ScoreName[4].transform.position.z),0.03f));
			yield return new WaitForSeconds(0.5f);
		}
		
		if (isScoring)	StartCoroutine(Font.DrawCountNum(StateControl.TotalScore,new Vector3(ScoreOff,ScoreName[5].transform.position.y,ScoreName[5].transform.position.z),0.03f));
		yield return new WaitForSeconds(1f);
		if (PlayerData.Effectenable) DisplayScore.audio.Stop();

		// Only a strictly higher TotalScore counts; equalling BestScorePre shows no badge.
		if (BestScorePre < StateControl.TotalScore) {
			
			ScoreNewRecord.active = true;
			ScoreNewRecord.renderer.material.color = Color.white;
			iTween.ScaleFrom(ScoreNewRecord,iTween.Hash("scale",new Vector3(4.8f,1,4.8f),"time",0.6f));
			iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount",Vector3.one*0.2f,"time",0.5f,"delay",0.4f));
			iTween.FadeTo(ScoreNewRecord,iTween.Hash("alpha",0f,"time",2f,"delay",3f));
		}
		yield return new WaitForSeconds(1f);
		isScoring = false;
	}
	/// <summary>
	/// Polls once per frame while isScoring; a release of touch 0 shows the final values at once.
	/// Only touches are read here.
	/// </summary>
	public IEnumerator ScoreScreenButton() {
		while (isScoring) {
			if (InputController.getTouchUp(0)) drawScoreLocal();
			yield return new WaitForEndOfFrame();
		}
	}
	/// <summary>
	/// Skips the tally to its end: StopAllCoroutines halts setScoreLocal, its count-ups and this
	/// component's other coroutines, then the same title, best score and row values are drawn at
	/// once with DrawNum.
	/// </summary>
	public void drawScoreLocal() {
		isScoring = false;
		if (PlayerData.Effectenable) DisplayScore.audio.Stop();
		StopAllCoroutines();
		Font.CleanFont();
		TitleFont.GetComponent<DrawScoreFont>().DrawNum(MenuControl.LevelNow+1,new Vector3(-0.35f,4.2f,6.1f),false);
		TitleFont.GetComponent<DrawScoreFont>().DrawOther(new Vector3(0f,4.2f,6.1f));
		TitleFont.GetComponent<DrawScoreFont>().DrawNum(MenuControl.StageNow+1,new Vector3(0.35f,4.2f,6.1f),false);
		BonusFont.GetComponent<DrawScoreFont>().DrawNum(BestScorePre,new Vector3(3f,4.3f,7.4f),true);
		Font.DrawNum(StateControl.BasicScore,new Vector3(ScoreOff,ScoreName[0].transform.position.y,ScoreName[0].transform.position.z),true);	
		Font.DrawNum(StateControl.SecScore,new Vector3(ScoreOff,ScoreName[1].transform.position.y,ScoreName[1].transform.position.z),true);
		// iTween.Stop halts the star pop-ins mid-way, so scale and color are set to 0.05 and white
		// instead of staying half-grown or faded.
		for (int i = 0; i < 3; i++) {
			iTween.Stop(ScoreItemIcon[i]);
			ScoreItemIcon[i].transform.localScale = Vector3.one*0.05f;
			ScoreItemIcon[i].renderer.material.color = Color.white;
		}
		if (StateControl.StarCount > 0) {
			ScoreItemIcon[0].active = true;
		}
		if (StateControl.StarCount > 1) {
			ScoreItemIcon[1].active = true;
		}
		if (StateControl.StarCount > 2) {
			ScoreItemIcon[2].active = true;
		}
		Font.DrawNum(StateControl.StarScore,new Vector3(ScoreOff,ScoreName[2].transform.position.y,ScoreName[2].transform.position.z),true);
		ScoreItemIcon[3].active = true;
		BonusFont.GetComponent<DrawScoreFont>().DrawNum(StateControl.RotateCount,ScoreName[3].transform.position + Vector3.right*1.765f,true);
		Font.DrawNum(StateControl.RotateScore,new Vector3(ScoreOff,ScoreName[3].transform.position.y,ScoreName[3].transform.position.z),true);
		if (StateControl.isPerfect()) Font.DrawNum(1000,new Vector3(ScoreOff,ScoreName[4].transform.position.y,ScoreName[4].transform.position.z),true);
		Font.DrawNum(StateControl.TotalScore,new Vector3(ScoreOff,ScoreName[5].transform.position.y,ScoreName[5].transform.position.z),true);
		// The new-record badge skips its grow tween, shows at 0.8 scale only for a strictly higher
		// total, and still fades out over 2 seconds after a 3-second delay.
		ScoreNewRecord.transform.localScale = Vector3.one*0.8f;
		ScoreNewRecord.active = BestScorePre < StateControl.TotalScore;
		if (ScoreNewRecord.active) {
			ScoreNewRecord.renderer.material.color = Color.white;
			iTween.FadeTo(ScoreNewRecord,iTween.Hash("alpha",0f,"time",2f,"delay",3f));
		}
	}
	/// <summary>
	/// show true puts the pause panel over the gray overlay with each renderer fading in over 0.1
	/// seconds; false hides both. isShowPause mirrors the last call.
	/// </summary>
	public void setPauseLocal(bool show) {
		isShowPause = show;
		if (show) {
			DisplayPause.SetActiveRecursively(true);
			DisplayGray.active = true;
			Renderer[] list = DisplayPause.GetComponentsInChildren<Renderer>();
			foreach (Renderer l in list) {
				l.material.SetColor("_Color", new Color(1,1,1,1));
				iTween.FadeFrom(l.gameObject,0,0.1f);
			}
		} else {
			DisplayGray.active = false;
			DisplayPause.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Stops every coroutine on this component, including the tally, countdown and stage-clear
	/// show, and hides every overlay. It also restores the gray overlay to black at 60 % alpha, and
	/// puts back the countdown plane that a stopped countdown had moved.
	/// </summary>
	public void ResetStateLocal() {
	
		StopAllCoroutines();
		GoPlane.transform.localPosition = GoPlaneRest;
		isShowPause = false;
		AudioListener.volume = 1;
		Font.CleanFont();
		WinEffect.StartPlay = false;
		DisplayAch.SetActiveRecursively(false);
		DisplayComic.SetActiveRecursively(false);
		DisplayTutorial.SetActiveRecursively(false);
		DisplayScore.SetActiveRecursively(false);
		DisplayStart.SetActiveRecursively(false);
		if (DisplayWin != null) DisplayWin.SetActiveRecursively(false);
		if (DisplayLose != null) DisplayLose.SetActiveRecursively(false);
		if (DisplayPause != null) DisplayPause.SetActiveRecursively(false);

		DisplayGray.renderer.material.color = new Color(0,0,0,0.6f);
		DisplayGray.active = false;
	}
}
