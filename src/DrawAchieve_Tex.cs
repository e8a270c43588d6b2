/*
 * Shows a vertically scrolling list of achievements, one row per achievement, built from
 * GUITexture and GUIText objects. SetMenu builds five visible row sets plus one spare and fills
 * them through setAchieveText. Update turns touch drags into a pixel offset and shifts the first
 * shown index whenever the offset passes half a row. It then repositions every row through
 * setAchieveposition. The spare row sits above the list while it is pulled back toward earlier
 * entries, and below it otherwise. Update skips row layout until SetMenu has created the rows,
 * because it checks the first row for null.
 */
using UnityEngine;

public class DrawAchieve_Tex : MonoBehaviour {
	private const int AchievementLineMax = 5;
	public Texture BackgroundImg;
	public Texture FrameImg;
	public Texture TitleImg;
	public Texture BackButtonImg;
	public Texture[] AchieveImg = new Texture[2];
	public Texture[] AchieveIconImg = new Texture[25];
	public Texture[] FrameImgs = new Texture[6];
	public Rect BackgroundRect;
	public Rect FrameRect;
	public Rect TitleRect;
	public Rect BackButtonRect;
	public Rect AchieveRect;
	public Rect AchieveIconRect;
	public Rect AchieveTitleAddRect;
	public Rect AchieveTextAddRect;
	public Rect[] FrameRects = new Rect[8];
	public int AchieveHeight;
	public Font FontBig;
	public Font FontSmall;

	/// <summary>
	/// Index into AchDrawNum of the entry in the top row; the scroll loops keep it between 0 and
	/// AchievementMax minus AchievementLineMax.
	/// </summary>
	int AchieveTarget;
	/// <summary>
	/// Pixel drag offset of the list within the current row; the scroll loops pull it back within
	/// about half a row, and with no touch it decays toward zero.
	/// </summary>
	float AchieveYOff;
	/// <summary>
	/// Icon, title and text offsets from a row's background, converted in SetMenu from pixel rects
	/// to screen fractions.
	/// </summary>
	Vector2 AchieveIconAddRectP;
	Vector2 AchieveTitleAddRectP;
	Vector2 AchieveTextAddRectP;
	float TouchStartY;

	GUITexture BackButton;

	/// <summary>
	/// One more slot than the visible rows: slot AchievementLineMax is the spare row shown above or
	/// below the list while scrolling.
	/// </summary>
	GUITexture[] AchieveActive = new GUITexture[AchievementLineMax+1];
	GUITexture[] AchieveDesActive = new GUITexture[AchievementLineMax+1];
	GUITexture[] AchieveIcon = new GUITexture[AchievementLineMax+1];
	GUIText[] AchieveTitle = new GUIText[AchievementLineMax+1];
	GUIText[] AchieveText = new GUIText[AchievementLineMax+1];

	/// <summary>
	/// Maps list position to achievement index, so position 11 shows achievement 25 and position 12
	/// shows achievement 11.
	/// </summary>
	int[] AchDrawNum = new int[]{0,1,2,            3,  4,   5,  6,  7,  8,  9, 10,25, 11, 12, 13,26,
		14, 15, 16, 17, 18,27, 19, 20, 21, 22, 23, 24, 28};

	/// <summary>
	/// True while the spare row holds the entry above the top row, so its text is refilled only
	/// when it switches sides.
	/// </summary>
	bool isUP;

	void Start () {
	}
	
	void Update () {
		// Input is ignored while a menu transition runs or a pop-up is open.
		if (!MenuControl.ChangeMenuAniisFinished || MenuControl.PopUpMenuisShow) return;
		if (Input.GetKeyDown(KeyCode.Escape)) {
			MenuSoundController.PlaySound(MenuSoundController.SOUND_BACK);
			MenuControl.changeMenuState(MenuControl.MenuMode.MODE_MAIN ,2,2);
			return;
		}
		// Touch down only records the start point; the following frames measure movement from it.
		if (InputController.getTouchDown(0)) {
			TouchStartY = InputController.position.y;
		} else if (InputController.getTouch(0)) {
			AchieveYOff += InputController.position.y-TouchStartY;
			TouchStartY = InputController.position.y;
			// Each pass moves down one entry and subtracts a row height. With AchieveHeight 100
			// and an offset of 170, the first pass leaves 70, the second leaves -30, and the loop
			// stops; AchieveHeight/2 uses integer division.
			if (AchieveYOff > AchieveHeight/2 && AchieveTarget < AchievementController.AchievementMax-AchievementLineMax) {
				do {
					AchieveTarget ++;
					AchieveYOff -= AchieveHeight;
				} while (AchieveYOff > AchieveHeight/2 && AchieveTarget < AchievementController.AchievementMax-AchievementLineMax);
				setAchieveText();
			} else if (AchieveYOff < -AchieveHeight/2 && AchieveTarget > 0) {
				do {
					AchieveTarget --;
					AchieveYOff += AchieveHeight;
				} while (AchieveYOff < -AchieveHeight/2 && AchieveTarget > 0);
				setAchieveText();
			}
		} else if (InputController.getTouchUp(0)) {
			if (BackButton.HitTest(InputController.position)) {
				MenuSoundController.PlaySound(MenuSoundController.SOUND_BACK);
				MenuControl.changeMenuState(MenuControl.MenuMode.MODE_MAIN ,2,2);
				return;
			}
			// On release the last frame's movement is multiplied by seven, so a quick flick can
			// scroll several rows at once.
			AchieveYOff += (InputController.position.y-TouchStartY)*7;
			if (AchieveYOff > AchieveHeight/2 && AchieveTarget < AchievementController.AchievementMax-AchievementLineMax) {
				do {
					AchieveTarget ++;
					AchieveYOff -= AchieveHeight;
				} while (AchieveYOff > AchieveHeight/2 && AchieveTarget < AchievementController.AchievementMax-AchievementLineMax);
				setAchieveText();
			} else if (AchieveYOff < -AchieveHeight/2 && AchieveTarget > 0) {
				do {
					AchieveTarget --;
					AchieveYOff += AchieveHeight;
				} while (AchieveYOff < -AchieveHeight/2 && AchieveTarget > 0);
				setAchieveText();
			}
		} else {
			// With no touch the offset is scaled by 1 - 8*deltaTime each frame; at 60 fps that is
			// about 0.87 per frame, easing the rows back into line.
			AchieveYOff -= AchieveYOff*Time.deltaTime*8;
		}
		if (AchieveActive[0] != null) {
			for (int i=0; i<AchievementLineMax; i++) {
				// Row y in screen fractions: the top edge of the centred play area, less
				// AchieveRect.y, plus the drag offset, minus one row height per row index.
				setAchieveposition(i,new Vector3(AchieveActive[i].transform.position.x,
					(PlayerData.DefaultScreenSize.y-(PlayerData.DefaultScreenSize.y-PlayerData.ScreenHeight)/2-AchieveRect.y+AchieveYOff-AchieveHeight*i)/PlayerData.ScreenHeight,
					AchieveActive[i].transform.position.z));
			}
			// Pulled back with earlier entries left: the spare row goes one row above the first
			// and shows entry AchieveTarget-1.
			if (AchieveYOff < 0 && AchieveTarget > 0) {
				if (!isUP) setAchieveText();
				isUP = true;
				setAchieveposition(AchievementLineMax,new Vector3(AchieveActive[0].transform.position.x,
					(PlayerData.DefaultScreenSize.y-(PlayerData.DefaultScreenSize.y-PlayerData.ScreenHeight)/2-AchieveRect.y+AchieveYOff-AchieveHeight*-1)/PlayerData.ScreenHeight,
					AchieveActive[0].transform.position.z));
			} else if (AchieveTarget < AchievementController.AchievementMax-AchievementLineMax) {
				if (isUP) setAchieveText();
				isUP = false;
				setAchieveposition(AchievementLineMax,new Vector3(AchieveActive[0].transform.position.x,
					(PlayerData.DefaultScreenSize.y-(PlayerData.DefaultScreenSize.y-PlayerData.ScreenHeight)/2-AchieveRect.y+AchieveYOff-AchieveHeight*AchievementLineMax)/PlayerData.ScreenHeight,
					AchieveActive[0].transform.position.z));
			} else {
				// At the end of the list the spare row is moved off screen to y -1.
				setAchieveposition(AchievementLineMax,new Vector3(AchieveActive[0].transform.position.x,-1,AchieveActive[0].transform.position.z));
			}
		}
	}

	/// <summary>
	/// Fills each slot, the spare included, from AchieveTarget onward, stopping at AchievementMax.
	/// Unlocked entries get their icon, the rust color and the active background. Locked ones are
	/// gray, use the other background and get a percentage appended, as in " 40%". If the spare
	/// belongs above, it is then overwritten with the entry before AchieveTarget.
	/// </summary>
	public void setAchieveText() {
		int i;
		for (i=0; i<=AchievementLineMax && AchieveTarget+i<AchievementController.AchievementMax; i++) {
			AchieveTitle[i].text = Achievement.AchieveTitle[AchDrawNum[AchieveTarget+i]];
			AchieveText[i].text = Achievement.AchieveText[AchDrawNum[AchieveTarget+i]];
			if (Achievement.AchieveEnable[AchDrawNum[AchieveTarget+i]]) {
				AchieveIcon[i].gameObject.active = true;
				AchieveIcon[i].texture = AchieveIconImg[AchDrawNum[AchieveTarget+i]];
				AchieveTitle[i].material.color = new Color(0.72f,0.33f,0.26f,1);
				AchieveText[i].material.color = new Color(0.72f,0.33f,0.26f,1);
				AchieveActive[i].gameObject.active = true;
				AchieveDesActive[i].gameObject.active = false;
			} else {
				AchieveIcon[i].gameObject.active = false;
				AchieveTitle[i].material.color = new Color(0.58f,0.58f,0.58f,1);
				AchieveText[i].material.color = new Color(0.58f,0.58f,0.58f,1);
				AchieveActive[i].gameObject.active = false;
				AchieveDesActive[i].gameObject.active = true;
				AchieveText[i].text += " "+Achievement.AchievePercent[AchDrawNum[AchieveTarget+i]]+"%";
			}
		}
		// Same formatting as the loop, but for the entry above the top row, replacing what the
		// loop wrote into the spare slot.
		if (AchieveYOff < 0 && AchieveTarget > 0) {
			i = AchievementLineMax;
			AchieveTitle[i].text = Achievement.AchieveTitle[AchDrawNum[AchieveTarget-1]];
			AchieveText[i].text = Achievement.AchieveText[AchDrawNum[AchieveTarget-1]];
			if (Achievement.AchieveEnable[AchDrawNum[AchieveTarget-1]]) {
				AchieveIcon[i].gameObject.active = true;
				AchieveIcon[i].texture = AchieveIconImg[AchDrawNum[AchieveTarget-1]];
				AchieveTitle[i].material.color = new Color(0.72f,0.33f,0.26f,1);
				AchieveText[i].material.color = new Color(0.72f,0.33f,0.26f,1);
				AchieveActive[i].gameObject.active = true;
				AchieveDesActive[i].gameObject.active = false;
			} else {
				AchieveIcon[i].gameObject.active = false;
				AchieveTitle[i].material.color = new Color(0.58f,0.58f,0.58f,1);
				AchieveText[i].material.color = new Color(0.58f,0.58f,0.58f,1);
				AchieveActive[i].gameObject.active = false;
				AchieveDesActive[i].gameObject.active = true;
				AchieveText[i].text += " "+Achievement.AchievePercent[AchDrawNum[AchieveTarget-1]]+"%";
			}
		}
	}

	/// <summary>
	/// Moves both backgrounds of a slot to pos and places icon, title and text at their stored
	/// offsets from it, each keeping its own z.
	/// </summary>
	public void setAchieveposition(int tar,Vector3 pos) {
		AchieveIcon[tar].transform.position = new Vector3(pos.x+AchieveIconAddRectP.x,pos.y+AchieveIconAddRectP.y,AchieveIcon[tar].gameObject.transform.position.z);
		AchieveActive[tar].transform.position = pos;
		AchieveDesActive[tar].transform.position = pos;
		AchieveTitle[tar].gameObject.transform.position = new Vector3(pos.x+AchieveTitleAddRectP.x,pos.y+AchieveTitleAddRectP.y,AchieveTitle[tar].gameObject.transform.position.z);
		AchieveText[tar].gameObject.transform.position = new Vector3(pos.x+AchieveTextAddRectP.x,pos.y+AchieveTextAddRectP.y,AchieveText[tar].gameObject.transform.position.z);
	}

	public void ClearMenu() {
	}

	public void SetMenu() {
		// Resets to the top of the list; AchieveYOff is not changed here.
		AchieveTarget = 0;
		// Pixel offsets are divided by screen size; y is negated so a positive rect offset moves
		// an element down the screen.
		AchieveIconAddRectP = new Vector2(AchieveIconRect.x/PlayerData.ScreenWidth,-AchieveIconRect.y/PlayerData.ScreenHeight);
		AchieveTitleAddRectP = new Vector2(AchieveTitleAddRect.x/PlayerData.ScreenWidth,-AchieveTitleAddRect.y/PlayerData.ScreenHeight);
		AchieveTextAddRectP = new Vector2(AchieveTextAddRect.x/PlayerData.ScreenWidth,-AchieveTextAddRect.y/PlayerData.ScreenHeight);

		MenuControl.SetGUITexture("Background",BackgroundImg,BackgroundRect,0);
		MenuControl.SetGUITexture("Frame",FrameImg,FrameRect,6);
		for (int i=0; i<AchievementLineMax; i++) {
			MenuControl.SetGUITexture("FrameS",FrameImgs[i],FrameRects[i],6);
		}
		// The sixth frame image is drawn three times, at the sixth to eighth frame rects, with
		// layer argument 5 instead of 6.
		MenuControl.SetGUITexture("FrameS",FrameImgs[AchievementLineMax],FrameRects[AchievementLineMax],5);
		MenuControl.SetGUITexture("FrameS",FrameImgs[AchievementLineMax],FrameRects[AchievementLineMax+1],5);
		MenuControl.SetGUITexture("FrameS",FrameImgs[AchievementLineMax],FrameRects[AchievementLineMax+2],5);
		for (int i=0; i<AchievementLineMax+1; i++) {
			// Both backgrounds are created for every slot; setAchieveText later turns one of them
			// off.
			AchieveActive[i] = MenuControl.SetGUITexture("ABackground",AchieveImg[0],AchieveRect,1);
			AchieveDesActive[i] = MenuControl.SetGUITexture("ABackgroundF",AchieveImg[1],AchieveRect,1);
			AchieveIcon[i] = MenuControl.SetGUITexture("AIcon",AchieveIconImg[i],AchieveIconRect,2);
			AchieveIcon[i].gameObject.transform.position = new Vector3(AchieveActive[i].transform.position.x+AchieveIconAddRectP.x,AchieveActive[i].transform.position.y+AchieveIconAddRectP.y,2);
			// Each slot starts one row height lower than the previous one.
			AchieveActive[i].transform.position -= Vector3.up*AchieveHeight*i/PlayerData.ScreenHeight;
			AchieveDesActive[i].transform.position -= Vector3.up*AchieveHeight*i/PlayerData.ScreenHeight;
			AchieveIcon[i].transform.position -= Vector3.up*AchieveHeight*i/PlayerData.ScreenHeight;
			GameObject go = new GameObject("AchieveTitle"+i);
			go.transform.parent = MenuControl.MainMenu.transform;
			AchieveTitle[i] = go.AddComponent<GUIText>();
			// These initial texts and colors are replaced by setAchieveText below for each slot it
			// reaches.
			AchieveTitle[i].text = Achievement.AchieveTitle[i];
			AchieveTitle[i].font = FontBig;
			AchieveTitle[i].material.color = Color.green;
			AchieveTitle[i].gameObject.transform.position = new Vector3(AchieveActive[i].transform.position.x+AchieveTitleAddRectP.x,AchieveActive[i].transform.position.y+AchieveTitleAddRectP.y,2);
			go = new GameObject("AchieveText"+i);
			go.transform.parent = MenuControl.MainMenu.transform;
			AchieveText[i] = go.AddComponent<GUIText>();
			AchieveText[i].text = Achievement.AchieveText[i];
			AchieveText[i].font = FontSmall;
			AchieveText[i].material.color = Color.black;
			AchieveText[i].gameObject.transform.position = new Vector3(AchieveActive[i].transform.position.x+AchieveTextAddRectP.x,AchieveActive[i].transform.position.y+AchieveTextAddRectP.y,2);
		}
		BackButton = MenuControl.SetGUITexture("BackButton",BackButtonImg,BackButtonRect,7);
		MenuControl.SetGUITexture("Title",TitleImg,TitleRect,7);

		setAchieveText();

		Achievement.SendGameCenter();
	}
}
