/*
 * Creates a loading image kept with DontDestroyOnLoad, so it stays on screen across scene loads.
 */
using UnityEngine;

public class DrawLoadingMenu_Tex : MonoBehaviour {
	public const string LoadingImgName = "LoadingImg";
	public Texture BackgroundImg;
	public Rect BackgroundRect;

	public void ClearMenu() {
	}

	public void SetMenu() {
		GameObject.DontDestroyOnLoad(MenuControl.SetGUITexture(LoadingImgName,BackgroundImg,BackgroundRect,1,null).gameObject);
	}
}
