/*
 * Confirms quitting. Both answers play a click, set the game manager's back flag and reset the
 * time scale to 1 so timed play runs at normal speed again. Yes pops menus back to the character
 * selection state, and No pops only this popup.
 */
using UnityEngine;
using UnityEngine.UI;


public class QuitPopUp : BaseMenu {



    // Use this for initialization
    void Start()
    {
        GA_Analytics.LogScreen("QuitPopUp");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button1);
    }

    

    // Update is called once per frame
    void Update()
    {

    }

    public void OnYesButtonPress()
    {
        Singleton<GameManager>.Instance.isBack = true;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Time.timeScale = 1;
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.CharacterSelection);
        
    }

    public void OnNoButtonPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<GameManager>.Instance.isBack = true;
        Time.timeScale = 1;
        Singleton<MenuManager>.Instance.PopMenu();
        
    }

}
