/*
 * Plays menu sounds: Start stores the component on the object named "SoundController" in a static
 * field and plays its own audio if music is on, and later static calls play one effect clip
 * through it.
 */
using UnityEngine;

public class MenuSoundController : MonoBehaviour {

    public const int SOUND_ENTER = 0;
    public const int SOUND_BACK = 1;
    public const int SOUND_SELECT = 2;
    public const int SOUND_CANTSELECT = 3;
    public const int SOUND_CLICK = 4;
    public const int SOUND_MAX = 5;

    public static MenuSoundController controller;

    public GameObject[] sounds = new GameObject[SOUND_MAX];


    // Use this for initialization
    void Start()
    {
        controller = GameObject.Find("SoundController").GetComponent<MenuSoundController>();
        if (PlayerData.BGMenable)
        {
            this.audio.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// target is a SOUND_ constant indexing sounds; Start must have run first so controller is set.
    /// </summary>
    public static void PlaySound(int target)
    {
        if (PlayerData.Effectenable)
        {
            controller.sounds[target].audio.Play();
        }
    }
}
