/*
 * Shows a two-button confirmation over the menu: SetMenu builds a tinted backdrop, a panel and two
 * buttons under a fresh root object and tells MenuControl that a popup is open, and Update then
 * waits for a touch release on a button. The first button resets player data; either button clears
 * the flag, destroys the root and disables this script.
 */
using UnityEngine;

public class PopUpMenu_Tex : MonoBehaviour {

    public const int POPUP_NOW = 0;
    public const int POPUP_RESET = 0;

    public static string PopUpText = "Reset Data?";
    public Texture BlackBackImg;
    public Texture PopUpBackImg;
    public Texture[] PopUpButtonImg = new Texture[2];

    public Rect BlackBackRect;
    public Rect PopUpBackRect;
    public Rect PopUpTextRect;
    public Rect[] PopUpButtonRect = new Rect[2];

    public Font FontSmall;

    private GameObject PopUpRoot;

    private GUITexture[] buttons = new GUITexture[2];

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Stays idle until SetMenu has created the buttons.
        if (buttons[0] == null) return;

        if (InputController.getTouchCount(0) > 0 && InputController.getTouchUp(0))
        {
            if (buttons[0].HitTest(InputController.position))
            {
                PlayerData.resetData();
                MenuControl.PopUpMenuisShow = false;
                Destroy(PopUpRoot);
                // Disabling stops Update from running until the component is enabled again.
                this.enabled = false;
            }

            if (buttons[1].HitTest(InputController.position))
            {
                MenuControl.PopUpMenuisShow = false;
                Destroy(PopUpRoot);
                this.enabled = false;
            }
        }
    }

    public void SetMenu()
    {
        // Removes a popup left by an earlier call, so only one root exists at a time.
        if (PopUpRoot != null) Destroy(PopUpRoot);
        this.PopUpRoot = new GameObject("PopUp");
        MenuControl.PopUpMenuisShow = true;

        // The backdrop is black at 30% alpha, dimming the menu behind the panel.
        MenuControl.SetGUITexture("BlackBack", BlackBackImg, BlackBackRect, 9, PopUpRoot).color = new Color(0f, 0f, 0f, 0.3f);

        MenuControl.SetGUITexture("PopUpBack", PopUpBackImg, PopUpBackRect, 10, PopUpRoot);

        buttons[0] = MenuControl.SetGUITexture("PopUpButton0", PopUpButtonImg[0], PopUpButtonRect[0], 11, PopUpRoot);
        buttons[1] = MenuControl.SetGUITexture("PopUpButton1", PopUpButtonImg[1], PopUpButtonRect[1], 11, PopUpRoot);
    }
}
