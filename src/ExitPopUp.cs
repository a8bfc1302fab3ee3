using UnityEngine;
using UnityEngine.UI;


public class ExitPopUp : BaseMenu {



    // Use this for initialization
    void Start()
    {
        GA_Analytics.LogScreen("ExitPopUp");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button1);
    }

    public void OnYesButtonPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Application.Quit();
    }

    public void OnNoButtonPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        // The start screen stays on screen under this pop-up, so its Start does not set isBack again.
        Singleton<GameManager>.Instance.isBack = true;
        Singleton<MenuManager>.Instance.PopMenu();
    }

}
