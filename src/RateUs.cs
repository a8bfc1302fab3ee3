/*
 * Asks the player to rate the game. Both answers play a click, set the back flag and pop this
 * menu. Yes also opens the store page and stores the RateUs key as 1, while No resets the game
 * manager's global counter to zero.
 */
using UnityEngine;
using UnityEngine.UI;


public class RateUs : BaseMenu {



    // Use this for initialization
    void Start ()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button1);
    }
	


    // Update is called once per frame
    void Update ()
    {
		
	}

    public void OnYesButtonPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<GameManager>.Instance.isBack = true;
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");

        PlayerPrefs.SetInt("RateUs", 1);
        Singleton<MenuManager>.Instance.PopMenu();


    }

    public void OnNoButtonPress()
    {

        Singleton<GameManager>.Instance.globalCounter = 0;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<GameManager>.Instance.isBack = true;
        Singleton<MenuManager>.Instance.PopMenu();
    }

}
