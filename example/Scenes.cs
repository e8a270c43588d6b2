// The menu and stage scenes as the editor would hold them: objects named as the scripts find them,
// blank textures named after their fields, and rects laid out for a 320x480 screen. Loading a scene
// builds it and runs its first frame.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Objects are built in the order the scripts need them. Awake runs as each component is added,
/// while Start and Update wait for the closing frame, so a field set after AddComponent is seen
/// from Start on.
/// </summary>
public static class Scenes {
	/// <summary>
	/// One frame is a thirtieth of a second.
	/// </summary>
	public const float Step = 1f / 30;

	public static void Wait(float seconds) {
		// Waits in whole frames. The 0.0001 slack keeps rounding in t from adding a frame, so
		// Wait(1) runs 30 frames and Wait(0.05) runs 2.
		for (float t = 0; t < seconds - 0.0001f; t += Step) Host.Frame(Step);
	}

	public static void Menu() {
		// MainMenu must exist first, because MenuControl's Awake finds it by name during the next
		// AddComponent.
		new GameObject("MainMenu");
		GameObject control = new GameObject("MenuControl");
		control.AddComponent<MenuControl>();

		// Idle disables the screen and gives its texture fields blank textures; its rects are laid
		// out after that.
		DrawLevelMenu_Tex level = Idle(control.AddComponent<DrawLevelMenu_Tex>());
		level.Background = new GameObject("Background");
		GUITexture background = level.Background.AddComponent<GUITexture>();
		background.texture = level.Background.AddComponent<DrawBackground>().Background = Blank("LevelBackground");
		background.pixelInset = new Rect(0, 0, 320, 480);
		// The background is hidden here; the level screen shows it.
		level.Background.active = false;
		level.TitleRect = new Rect(60, 20, 200, 40);
		level.BackButtonRect = new Rect(10, 430, 60, 40);
		level.LevelRect = new Rect(110, 180, 100, 100);
		level.LevelOff = 0.5f;
		level.LevelLockRect = new Rect(130, 200, 60, 60);
		level.PlayerRect = new Rect(140, 300, 40, 40);
		level.ScoreSignRect = new Rect(80, 380, 160, 40);
		level.ScoreSignTitleRect = new Rect(90, 385, 60, 30);
		// Score digits sit 12 pixels apart, so digit 2 starts at x 184.
		for (int i = 0; i < level.ScoreNumRect.Length; i++) level.ScoreNumRect[i] = new Rect(160 + 12 * i, 390, 12, 20);

		DrawAchieve_Tex achieve = control.AddComponent<DrawAchieve_Tex>();
		// The icon array is sized before Idle, because Fill only fills the slots of an existing
		// array and throws on a null one.
		achieve.AchieveIconImg = new Texture[AchievementController.AchievementMax];
		Idle(achieve);
		achieve.BackgroundRect = achieve.FrameRect = new Rect(0, 0, 320, 480);
		achieve.TitleRect = level.TitleRect;
		achieve.BackButtonRect = level.BackButtonRect;
		achieve.AchieveRect = new Rect(20, 80, 280, 60);
		achieve.AchieveHeight = 65;
		achieve.AchieveIconRect = new Rect(5, 5, 50, 50);
		achieve.AchieveTitleAddRect = new Rect(60, 8, 210, 20);
		achieve.AchieveTextAddRect = new Rect(60, 32, 210, 20);
		// Frame lines step 65 pixels, the same as AchieveHeight, so frame 1 sits at y 140.
		for (int i = 0; i < achieve.FrameRects.Length; i++) achieve.FrameRects[i] = new Rect(10, 75 + 65 * i, 300, 5);

		// The loading screen reuses the full-screen 320x480 rect.
		Idle(control.AddComponent<DrawLoadingMenu_Tex>()).BackgroundRect = achieve.BackgroundRect;

		PopUpMenu_Tex popup = Idle(control.AddComponent<PopUpMenu_Tex>());
		popup.BlackBackRect = achieve.BackgroundRect;
		popup.PopUpBackRect = new Rect(40, 160, 240, 160);
		popup.PopUpTextRect = new Rect(60, 180, 200, 60);
		popup.PopUpButtonRect[0] = new Rect(60, 260, 90, 40);
		popup.PopUpButtonRect[1] = new Rect(170, 260, 90, 40);

		GameObject sound = new GameObject("SoundController");
		sound.AddComponent<AudioSource>();
		MenuSoundController sounds = sound.AddComponent<MenuSoundController>();
		string[] names = { "EnterSound", "BackSound", "SelectSound", "CantSelectSound", "ClickSound" };
		for (int i = 0; i < names.Length; i++) {
			// sounds[i] is the object named names[i], a child of SoundController with its own
			// AudioSource.
			sounds.sounds[i] = Make(names[i], sound);
			sounds.sounds[i].AddComponent<AudioSource>();
		}
		// The first frame runs Start on every enabled script of an active object.
		Host.Frame(Step);
	}

	public static void Stage() {
		GameObject camera = new GameObject("Main Camera");
		// StateControl sits on the camera, and its Start begins the stage in the first frame.
		camera.AddComponent<Camera>().backgroundColor = new Color(0.2f, 0.4f, 0.6f, 1);
		camera.AddComponent<StateControl>();

		GameObject map = new GameObject("Map");
		Make("Player", map).AddComponent<Collider>();
		GameObject items = Make("Items", map);
		for (int i = 0; i < StateControl.StarMax; i++) {
			// Star i sits at x i-1, so the three stars are at -1, 0 and 1.
			GameObject star = Plane("Star" + i, items, new Vector3(i - 1, 0.5f, 2));
			star.AddComponent<Collider>();
			star.AddComponent<Crasher>();
		}
		GameObject blocks = Make("Blocks", map);
		// Blocks are named MapData.BlockName plus an index and are centred on x 0, from -1.5 to
		// 1.5.
		for (int i = 0; i < 4; i++) Plane(MapData.BlockName + i, blocks, new Vector3(i - 1.5f, 0, 0)).AddComponent<Collider>();
		for (int i = 0; i < MapData.BackDecoration.Length; i++) Plane("BackDecoration" + i, map, new Vector3(i - 1.5f, 0, 8));
		// MapData is added after its parts, whose names its Start looks up. GameObject.Find skips
		// inactive objects, so these parts must stay active.
		map.AddComponent<MapData>();
		Plane("GameClear", null, new Vector3(0, 6, 3));

		PlayerControl player = new GameObject("PlayerController").AddComponent<PlayerControl>();
		player.STATEANIs = new GameObject[6];
		for (int i = 0; i < player.STATEANIs.Length; i++) player.STATEANIs[i] = Make("State" + i, player.gameObject);
		GameObject effect = Plane("ItemGet", null, Vector3.zero);
		effect.AddComponent<ItemGetAnimation>();
		// ItemGetAnimation's Awake has already stored the effect, so GetItem can reach it while it
		// is hidden.
		effect.active = false;
		GameObject bgm = new GameObject("BGM");
		bgm.AddComponent<AudioSource>();
		bgm.AddComponent<BGMControl>();
		GameObject effects = new GameObject("SE");
		effects.AddComponent<AudioSource>();
		effects.AddComponent<SoundControl>();
		Plane("GrayScale", null, new Vector3(0, 0, 9)).AddComponent<GrayScaleEffect>();

		GameObject winlose = new GameObject("WINLOSE");
		WinLoseControl w = winlose.AddComponent<WinLoseControl>();
		// AchIconTex is sized before Fill for the same reason as the menu's icons.
		w.AchIconTex = new Texture[AchievementController.AchievementMax];
		Fill(w);
		// Each overlay with the objects under it; all start hidden.
		string[][] overlays = {
			new[] { "DisplayScore", "ScorePerfect", "ScoreTitle", "ScoreNewRecord", "ScoreFont", "BonusFont", "DisplayWinButton" },
			new[] { "DisplayStart", "GoPlane", "TitleFont" },
			new[] { "DisplayComic", "DisplayBlack" },
			new[] { "DisplayTutorial", "TutorialTex" },
			new[] { "DisplayWin", "DisplayWinText", "DisplayWinPerfect" },
			new[] { "DisplayAch", "AchIcon" },
			new[] { "DisplayLose" }, new[] { "DisplayGray" }, new[] { "DisplayPause" }, new[] { "LiteEnding" } };
		// Each overlay's first name becomes a plane under WINLOSE, and the rest become planes
		// under that one at its position. Each object is stored by reflection in the
		// WinLoseControl field of the same name.
		foreach (string[] overlay in overlays) {
			GameObject root = Plane(overlay[0], winlose, new Vector3(0, 3, 5));
			for (int i = 0; i < overlay.Length; i++) typeof(WinLoseControl).GetField(overlay[i]).SetValue(w, i == 0 ? root : Plane(overlay[i], root, root.transform.position));
		}
		// These fields are set by the overlay loop, so this line has to follow it.
		foreach (GameObject font in new[] { w.ScoreFont, w.TitleFont, w.BonusFont }) Fill(font.AddComponent<DrawScoreFont>());
		foreach (GameObject source in new[] { w.DisplayScore, w.DisplayStart, w.GoPlane }) source.AddComponent<AudioSource>();
		for (int i = 0; i < w.ScoreItemIcon.Length; i++) w.ScoreItemIcon[i] = Plane("ScoreItemIcon" + i, w.DisplayScore, new Vector3(i - 1, 2, 6));
		w.ScoreName = new GameObject[6];
		// The six score names run down from y 3.5 in steps of 0.6, so the last one sits at 0.5.
		for (int i = 0; i < w.ScoreName.Length; i++) w.ScoreName[i] = Plane("ScoreName" + i, w.DisplayScore, new Vector3(-2, 3.5f - 0.6f * i, 6));
		w.AchTitle = Make("AchTitle", w.DisplayAch).AddComponent<GUIText>();
		// GUIText positions are screen fractions: this title sits at half the width and 80% of the
		// height.
		w.AchTitle.transform.position = new Vector3(0.5f, 0.8f, 0);
		// The shadow sits 0.005 right of and below its title, relative to it.
		Make("AchTitleShadow", w.AchTitle.gameObject).AddComponent<GUIText>().transform.localPosition = new Vector3(0.005f, -0.005f, 0);
		// The comics are built under DisplayComic before the overlays are hidden, so their pages
		// are hidden along with it.
		w.op = Comic<ComicAnimationOP>("ComicOP", w.DisplayComic);
		w.ed = Comic<ComicAnimationED>("ComicED", w.DisplayComic);
		w.ted = Comic<ComicAnimationTED>("ComicTED", w.DisplayComic);
		w.dur = Comic<LevelStartAnimation>("LevelStart", w.DisplayComic);
		// Hiding comes last, so SetActiveRecursively reaches every child added above.
		foreach (string[] overlay in overlays) ((GameObject)typeof(WinLoseControl).GetField(overlay[0]).GetValue(w)).SetActiveRecursively(false);
		w.Fireworks = new GameObject[4];
		for (int i = 0; i < w.Fireworks.Length; i++) {
			// Fireworks have no parent and start hidden on their own.
			w.Fireworks[i] = Plane("Firework" + i, null, Vector3.zero);
			w.Fireworks[i].active = false;
		}
		// The first frame runs Start, so MapData finds its parts and StateControl starts the
		// stage.
		Host.Frame(Step);
	}

	/// <summary>A screen waits, disabled, until its menu or popup is set.</summary>
	static T Idle<T>(T screen) where T : MonoBehaviour {
		screen.enabled = false;
		return Fill(screen);
	}

	/// <summary>Every texture, texture array slot and font field gets a blank one named after it.</summary>
	static T Fill<T>(T script) where T : Component {
		// Fields are read from T as written at the call: public ones only, static ones included.
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(Texture)) field.SetValue(script, Blank(field.Name));
			if (field.FieldType == typeof(Font)) field.SetValue(script, new Font { name = field.Name });
			if (field.FieldType == typeof(Texture[])) {
				Texture[] textures = (Texture[])field.GetValue(script);
				for (int i = 0; i < textures.Length; i++) textures[i] = Blank(field.Name + i);
			}
		}
		return script;
	}

	static Texture Blank(string name) {
		return new Texture { name = name };
	}

	static GameObject Make(string name, GameObject parent) {
		GameObject made = new GameObject(name);
		// Setting the parent keeps the world position, so a new child stays at the origin until it
		// is placed.
		if (parent != null) made.transform.parent = parent.transform;
		return made;
	}

	static GameObject Plane(string name, GameObject parent, Vector3 position) {
		GameObject plane = Make(name, parent);
		// This is a world position; the local position is worked out from the parent's.
		plane.transform.position = position;
		// Each plane shows a blank texture with its own name, which Program's show command prints.
		plane.AddComponent<Renderer>().material.mainTexture = Blank(name);
		return plane;
	}

	/// <summary>
	/// Pages gets two planes at the parent's position, e.g. ComicOPPage0 and ComicOPPage1.
	/// </summary>
	static T Comic<T>(string name, GameObject parent) where T : ComicAnimationOP, new() {
		GameObject comic = Make(name, parent);
		T animation = comic.AddComponent<T>();
		animation.Pages = new[] { Plane(name + "Page0", comic, parent.transform.position), Plane(name + "Page1", comic, parent.transform.position) };
		return animation;
	}
}
