/*
 * Shows the level-select screen as a row of level images that scroll sideways. Update turns
 * horizontal drags into Xoff, a shift in screen fractions. It moves MenuControl.LevelNow to the
 * next or previous level whenever Xoff passes halfway to it, and with no touch it eases Xoff to
 * the selected level. A short total movement counts as a tap, which can open the stage menu or go
 * back. SetMenu lays out the marks LevelOff apart, records their base x in LevelMarkX, and adds
 * lock marks on levels above the player's progress.
 */
using UnityEngine;

public class DrawLevelMenu_Tex : MonoBehaviour {
	private const float XoffRange = 0.5f;
	public GameObject Background;
	public Texture TitleImg;
	public Texture PlayerImg;
	public Texture LevelLockImg;
	public Texture BackButtonImg;
	public Texture ScoreSignImg;
	public Texture ScoreSignTitleImg;
	public Texture[] LevelImg = new Texture[MenuControl.LevelMax];
	public Texture[] ScoreNumImg = new Texture[10];
	public Rect TitleRect;
	public Rect PlayerRect;
	public Rect LevelLockRect;
	public Rect LevelRect;
	public float LevelOff;
	public Rect BackButtonRect;
	public Rect ScoreSignRect;
	public Rect ScoreSignTitleRect;
	public Rect[] ScoreNumRect = new Rect[6];
	GUITexture BackButton;
	GameObject[] LevelMark = new GameObject[MenuControl.LevelMax];
	/// <summary>
	/// Static, so the base x positions and the scroll state below are shared by all instances and
	/// kept between openings of the menu.
	/// </summary>
	static float[] LevelMarkX = new float[MenuControl.LevelMax];
	GameObject[] LevelLockMark = new GameObject[MenuControl.LevelMax];
	static float Xoff = 0;
	static float TouchStartX = 0;
	/// <summary>
	/// Total absolute drag in screen widths since touch down, used to tell a tap from a swipe.
	/// </summary>
	static float OffRange = 0;
	void Start () {
	
	}

	void Update () {
		if (!MenuControl.ChangeMenuAniisFinished || MenuControl.PopUpMenuisShow) return;
		if (Input.GetKeyDown(KeyCode.Escape)) {
			MenuSoundController.PlaySound(MenuSoundController.SOUND_BACK);
			MenuControl.changeMenuState(MenuControl.MenuMode.MODE_MAIN ,2,2);
			return;
		}
		if (InputController.getTouchDown(0)) {
			TouchStartX = InputController.position.x;
			OffRange = 0;
		} else if (InputController.getTouch(0)) {
			Xoff -= (InputController.position.x-TouchStartX)/PlayerData.ScreenWidth;
			OffRange += Mathf.Abs((InputController.position.x-TouchStartX)/PlayerData.ScreenWidth);
			TouchStartX = InputController.position.x;
			Debug.Log ("Xoff = "+Xoff+" LevelNow = "+MenuControl.LevelNow);
			// Selection changes once Xoff passes halfway to a neighbour: with LevelOff 0.6 and
			// LevelNow 1, that happens when it rises above 0.9 or falls below 0.3.
			if (Xoff > (MenuControl.LevelNow+XoffRange)*LevelOff && MenuControl.LevelNow < MenuControl.LevelMax-1) {
				MenuControl.LevelNow++;
			} else if (Xoff < (MenuControl.LevelNow-XoffRange)*LevelOff && MenuControl.LevelNow > 0) {
				MenuControl.LevelNow--;
			}
		} else if (InputController.getTouchUp(0)) {
			if (OffRange > 0) {
				Xoff -= (InputController.position.x-TouchStartX)/PlayerData.ScreenWidth;
				OffRange += Mathf.Abs((InputController.position.x-TouchStartX)/PlayerData.ScreenWidth);
			}
			// Less than 5% of the screen width in total movement counts as a tap.
			if (OffRange < 0.05f) {
				for (int i=0;i<MenuControl.LevelMax;i++) {
					if (LevelMark[i].guiTexture.HitTest(InputController.position)) {
						// The lock test uses LevelNow rather than the tapped index i; levels up to
						// PlayerStageNum/StageMax (integer division) are open.
						if (PlayerData.PlayerStageNum/MenuControl.StageMax < MenuControl.LevelNow) {
							MenuSoundController.PlaySound(MenuSoundController.SOUND_CANTSELECT);
							return;
						}
						MenuControl.changeMenuState(MenuControl.MenuMode.MODE_STAGE ,2,2);
						MenuSoundController.PlaySound(MenuSoundController.SOUND_ENTER);
						return;
					}
				}
				if (BackButton.HitTest(InputController.position)) {
					MenuSoundController.PlaySound(MenuSoundController.SOUND_BACK);
					MenuControl.changeMenuState(MenuControl.MenuMode.MODE_MAIN ,2,2);
				}
			} else {
				// For a swipe, the last movement is weighted fifteen times to predict where it
				// ends, and the selection moves by at most one level.
				if (Xoff-(InputController.position.x-TouchStartX)*15/PlayerData.ScreenWidth > (MenuControl.LevelNow+XoffRange)*LevelOff && 
				    MenuControl.LevelNow < MenuControl.LevelMax-1)
					MenuControl.LevelNow++;
				else if (Xoff-(InputController.position.x-TouchStartX)*15/PlayerData.ScreenWidth < (MenuControl.LevelNow-XoffRange)*LevelOff && 
				         MenuControl.LevelNow > 0)
					MenuControl.LevelNow--;
			}
		} else {
			// Each frame Xoff closes 8*deltaTime of its gap to the selected level's position.
			Xoff += (MenuControl.LevelNow*LevelOff-Xoff)*Time.deltaTime*8;
		}
		if (LevelMark[0] != null) {
			for (int i=0;i<MenuControl.LevelMax;i++) {
				LevelMark[i].transform.position = new Vector3(LevelMarkX[i]-Xoff,LevelMark[i].transform.position.y,LevelMark[i].transform.position.z);
			}
			// Lock marks exist only above PlayerStageNum/StageMax; this loop moves those from the
			// larger of that bound and 10/StageMax onward.
			for (int i=Mathf.Max(10/MenuControl.StageMax,PlayerData.PlayerStageNum/MenuControl.StageMax+1);i<MenuControl.LevelMax;i++) {
				LevelLockMark[i].transform.position = new Vector3(LevelMarkX[i]-Xoff+0.05f,LevelLockMark[i].transform.position.y,LevelLockMark[i].transform.position.z);
			}
		}
	}

	public void ClearMenu() {
		Debug.Log ("ClearMenu");
		// Only the background is hidden here.
		Background.active = false;
	}

	public void SetMenu() {
		Background.active = true;
		MenuControl.SetGUITexture("Title",TitleImg,TitleRect,SetObjectLayer.UI_BELOW);
		BackButton = MenuControl.SetGUITexture("BackButton",BackButtonImg,BackButtonRect,SetObjectLayer.UI_BELOW);
		if (MenuControl.GameMode >= 1) {
			MenuControl.SetGUITexture("ScoreSign",ScoreSignImg,ScoreSignRect,SetObjectLayer.UI_BELOW);
			MenuControl.SetGUITexture("ScoreSignTitle",ScoreSignTitleImg,ScoreSignTitleRect,SetObjectLayer.UI_NORMAL);
			int score = Ranking.getTotalScores();
			for (int i=5;i>=0;i--) {
				// Digits are filled from the last rect back, so 1234 shows as 001234 and only the
				// lowest six digits fit.
				MenuControl.SetGUITexture("Score"+i,ScoreNumImg[score%10],ScoreNumRect[i],SetObjectLayer.UI_ABOVE);
				score /= 10;
			}
		}
		for (int i=0;i<MenuControl.LevelMax;i++) {
			LevelMark[i] = MenuControl.SetGUITexture("LevelMark"+i,LevelImg[i],LevelRect,SetObjectLayer.UI_BELOW).gameObject;
			LevelMark[i].transform.position = new Vector3(LevelMark[i].transform.position.x+LevelOff*i,LevelMark[i].transform.position.y,LevelMark[i].transform.position.z);
			LevelMarkX[i] = LevelMark[i].transform.position.x;
		}
		// Starts the row already centred on the current selection.
		Xoff = MenuControl.LevelNow*LevelOff;
		for (int i=0;i<MenuControl.LevelMax;i++) {
			LevelMark[i].transform.position = new Vector3(LevelMarkX[i]-Xoff,LevelMark[i].transform.position.y,LevelMark[i].transform.position.z);
			if (PlayerData.PlayerStageNum/MenuControl.StageMax < i) {
				LevelLockMark[i] = MenuControl.SetGUITexture("LevelMarkLock"+i,LevelLockImg,LevelLockRect,SetObjectLayer.UI_NORMAL).gameObject;
			}
		}
		MenuControl.SetGUITexture("Player",PlayerImg,PlayerRect,SetObjectLayer.UI_NORMAL);
	}
}
