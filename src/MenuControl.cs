using UnityEngine;

/// <summary>
/// The menu scene's controller: the chosen level and stage, the game mode, and the change from one menu
/// screen to the next. Each screen is a component on this object with SetMenu and ClearMenu, and draws
/// its objects under MainMenu.
/// </summary>
public class MenuControl : MonoBehaviour {
	public const int LevelMax = 5;
	public const int StageMax = 10;
	public const int TotalMax = LevelMax*StageMax;
	public enum MenuMode { MODE_MAIN, MODE_LEVEL, MODE_STAGE, MODE_ACHIEVE, MODE_LOADING }

	public static int LevelNow;
	public static int StageNow;
	/// <summary>
	/// 0 ends a stage with the win buttons; 1 and above keep scores.
	/// </summary>
	public static int GameMode;
	public static bool PopUpMenuisShow;
	public static bool ChangeMenuAniisFinished = true;
	public static GameObject MainMenu;

	static MenuControl control;
	static MenuMode mode;
	static int changeFrames;

	void Awake () {
		control = this;
		mode = MenuMode.MODE_MAIN;
		MainMenu = GameObject.Find("MainMenu");
	}

	void Update () {
		if (changeFrames > 0) ChangeMenuAniisFinished = --changeFrames == 0;
	}

	public static int getTotalNow() {
		return LevelNow*StageMax+StageNow;
	}

	public static GUITexture SetGUITexture(string name, Texture texture, Rect rect, int layer) {
		return SetGUITexture(name,texture,rect,layer,MainMenu);
	}

	/// <summary>
	/// rect is in pixels from the top-left of the DefaultScreenSize layout, which is centred on the
	/// screen; the texture hangs down from its position. layer orders the textures.
	/// </summary>
	public static GUITexture SetGUITexture(string name, Texture texture, Rect rect, int layer, GameObject parent) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3((rect.x+(PlayerData.ScreenWidth-PlayerData.DefaultScreenSize.x)/2)/PlayerData.ScreenWidth,
			(PlayerData.DefaultScreenSize.y-(PlayerData.DefaultScreenSize.y-PlayerData.ScreenHeight)/2-rect.y)/PlayerData.ScreenHeight,layer);
		GUITexture tex = go.AddComponent<GUITexture>();
		tex.texture = texture;
		tex.pixelInset = new Rect(0,-rect.height,rect.width,rect.height);
		return tex;
	}

	/// <summary>
	/// Clears the current screen and sets the next one. Its component is enabled and the others are
	/// disabled, so only it polls touches, and none does before outFrames+inFrames frames have passed.
	/// MODE_MAIN and MODE_STAGE have no screen here.
	/// </summary>
	public static void changeMenuState(MenuMode next, int outFrames, int inFrames) {
		DrawLevelMenu_Tex level = control.GetComponent<DrawLevelMenu_Tex>();
		DrawAchieve_Tex achieve = control.GetComponent<DrawAchieve_Tex>();
		DrawLoadingMenu_Tex loading = control.GetComponent<DrawLoadingMenu_Tex>();
		if (mode == MenuMode.MODE_LEVEL) level.ClearMenu();
		if (mode == MenuMode.MODE_ACHIEVE) achieve.ClearMenu();
		if (mode == MenuMode.MODE_LOADING) loading.ClearMenu();
		foreach (Transform child in MainMenu.transform) {
			Destroy(child.gameObject);
		}
		mode = next;
		level.enabled = mode == MenuMode.MODE_LEVEL;
		achieve.enabled = mode == MenuMode.MODE_ACHIEVE;
		loading.enabled = mode == MenuMode.MODE_LOADING;
		if (level.enabled) level.SetMenu();
		if (achieve.enabled) achieve.SetMenu();
		if (loading.enabled) loading.SetMenu();
		changeFrames = outFrames+inFrames;
		ChangeMenuAniisFinished = changeFrames == 0;
	}
}
