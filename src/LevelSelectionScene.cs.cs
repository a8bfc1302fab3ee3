/*
 * Builds the level-selection map from progress flags saved in PlayerPrefs and sends taps on it to
 * the surgery scenes and mini-games. Start restarts background track 1 and then checks the flags
 * one stage at a time. Each stage branch unlocks the next lock's button and tween and sets that
 * stage's idle pose. If the matching surgery flag is also saved, the branch removes the lock and
 * schedules a walking animation one second later. The Walking methods run from those Invoke calls
 * and are gated by the isWalking flags that Start sets. The press handlers play a click and push
 * or pop a menu state through MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelectionScene : BaseMenu
{
    /// <summary>
    /// Poses of the character on the map. Start and the Walking methods switch them on and off, so
    /// that the pose matching the saved progress is the one left visible.
    /// </summary>
    public GameObject idelOne;
    public GameObject walkingOne;
    public GameObject idelTwo;
    public GameObject walkingThree;
    public GameObject idelThree;
    public GameObject walkingFour;
    public GameObject idelFour;
    public GameObject walkingFive;
    public GameObject idelSix;

    /// <summary>
    /// Lock overlays for levels two to four. A lock gets its SpriteButton and TweenScale enabled
    /// when its level becomes reachable, and it is deactivated once the matching surgery flag is
    /// saved.
    /// </summary>
    public GameObject levelockOne;
    public GameObject levelLockTwo;
    public GameObject levelLockThree;
    public GameObject levelLockFour;

    public GameObject buttonOne;

    public GameObject buttonTwo;

    public GameObject buttonThree;

    public GameObject buttonFour;

    /// <summary>
    /// Start resets all four to false and then sets one true only when the matching surgery flag is
    /// saved. The Walking methods read them, so a scheduled call does nothing when its flag is
    /// false.
    /// </summary>
    public bool isWalkingOne;
    public bool isWalkingThree;
    public bool isWalkingFour;
    public bool isWalkingFive;
    /// <summary>
    /// Colliders of the four level buttons. Start turns them on to match saved progress; in this
    /// class the level-one collider is enabled only in the levelFour and levelFive branches.
    /// </summary>
    public BoxCollider2D buttonLevelOne;
    public BoxCollider2D buttonLevelTwo;
    public BoxCollider2D buttonLevelThree;
    public BoxCollider2D buttonLevelFour;

    public GameObject PopUpGameOne;
    public GameObject PopUpGameTwo;

    void Start()
    {
        // Stops the previous scene's track before starting track 1, so coming back from a surgery
        // scene does not leave its music playing.
        Singleton<SoundManager>.Instance.StopBgSound();
        Singleton<SoundManager>.Instance.PlayBackGround(1);
        isWalkingOne = false;
        isWalkingThree = false;
        isWalkingFour = false;
        isWalkingFive = false;

        // The second flag in each condition stops a branch once the following stage is saved. For
        // example, with levelTwo=1 and levelThree=1 this branch is skipped and the levelThree
        // branch runs instead.
        if (PlayerPrefs.GetInt("levelTwo") == 1 && PlayerPrefs.GetInt("levelThree") == 0)//if the level one is completed then level two will be unlocked
        {
            Debug.Log("levelTwo ...");
            levelLockTwo.GetComponent<SpriteButton>().enabled = true;
            levelLockTwo.GetComponent<TweenScale>().enabled = true;

            // With levelTwoSurgery=1 the level-two collider goes on, the lock disappears and
            // WalkingOne runs one second later. Without it the lock stays but is tappable.
            if (PlayerPrefs.GetInt("levelTwoSurgery") == 1)
            {
                Debug.Log("levelTwoSurgery ...");
                buttonLevelTwo.enabled = true;
                levelLockTwo.SetActive(false);
                isWalkingOne = true;
                // Invoke looks the method up by its string name, so renaming WalkingOne would make
                // this call find nothing.
                Invoke("WalkingOne", 1.0f);
            }
        }

        // This branch re-applies the stage-two unlock itself, because it runs in place of that
        // branch rather than after it. It also replaces idelOne with idelTwo.
        if (PlayerPrefs.GetInt("levelThree") == 1 && PlayerPrefs.GetInt("levelFour") == 0)
        {
            Debug.Log("levelThree ...");
            levelLockTwo.SetActive(false);
            buttonLevelTwo.enabled = true;
            levelLockThree.GetComponent<SpriteButton>().enabled = true;
            levelLockThree.GetComponent<TweenScale>().enabled = true;

            idelOne.SetActive(false);
            idelTwo.SetActive(true);

            if (PlayerPrefs.GetInt("levelThreeSurgery") == 1)
            {
                Debug.Log("levelThreeSurgery ...");
                buttonLevelTwo.enabled = true;
                buttonLevelThree.enabled = true;
                levelLockThree.SetActive(false);
                isWalkingThree = true;
                Invoke("WalkingThree", 1.0f);
            }

        }

        // Stage four again repeats every earlier unlock, and it leaves only idelFour visible among
        // the idle poses that Start handles.
        if (PlayerPrefs.GetInt("levelFour") == 1 && PlayerPrefs.GetInt("levelFive") == 0)
        {
            
            Debug.Log("levelThree ...");
            levelLockTwo.SetActive(false);
            levelLockThree.SetActive(false);
            buttonLevelOne.enabled = true;
            buttonLevelTwo.enabled = true;
            buttonLevelThree.enabled = true;
            levelLockFour.GetComponent<SpriteButton>().enabled = true;
            levelLockFour.GetComponent<TweenScale>().enabled = true;

            idelOne.SetActive(false);
            idelTwo.SetActive(false);
            idelFour.SetActive(true);

            // The walk for this stage uses WalkingFive and isWalkingFive; Start never schedules
            // WalkingFour or sets isWalkingFour.
            if (PlayerPrefs.GetInt("levelFourSurgery") == 1)
            {
                Debug.Log("levelFourSurgery ...");
                buttonLevelOne.enabled = true;
                buttonLevelTwo.enabled = true;
                buttonLevelThree.enabled = true;
                buttonLevelFour.enabled = true;
                levelLockFour.SetActive(false);
                isWalkingFive = true;
                Invoke("WalkingFive", 1.0f);
            }
        }

        // Once levelFive is set every lock is gone, the earlier idle poses are hidden and all four
        // buttons are on; no walk is started.
        if (PlayerPrefs.GetInt("levelFive") == 1)
        {
            Debug.Log("levelFive yo ...");
            levelLockTwo.SetActive(false);
            levelLockThree.SetActive(false);
            levelLockFour.SetActive(false);
            idelOne.SetActive(false);
            idelTwo.SetActive(false);
            idelFour.SetActive(false);
            idelSix.SetActive(true);

            buttonLevelOne.enabled = true;
            buttonLevelTwo.enabled = true;
            buttonLevelThree.enabled = true;
            buttonLevelFour.enabled = true;

        }

    }

    void Update()
    {
    }

    public void WalkingOne()//first character animation walking to next level
    {
        // Clears any other pending call of this name, so a repeated schedule does not make the
        // walk switch happen again later.
        CancelInvoke("WalkingOne");
        if (isWalkingOne)
        {
            Debug.Log("WalkingOne ...");
            idelOne.SetActive(false);
            walkingOne.SetActive(true);
        }
    }

    /// <summary>
    /// Hides both the stage-one idle and walking objects before showing walkingThree, so that only
    /// one character pose stays on screen.
    /// </summary>
    public void WalkingThree()
    {
        CancelInvoke("WalkingThree");
        if (isWalkingThree)
        {
            Debug.Log("WalkingThree ...");
            idelOne.SetActive(false);
            walkingOne.SetActive(false);
            idelTwo.SetActive(false);
            walkingThree.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike the other walk methods it checks no flag, so any call switches the map straight to
    /// walkingFour.
    /// </summary>
    public void WalkingFour()
    {
        CancelInvoke("WalkingFour");
        idelOne.SetActive(false);
        walkingOne.SetActive(false);
        idelTwo.SetActive(false);
        walkingThree.SetActive(false);
        idelThree.SetActive(false);
        walkingFour.SetActive(true);
    }

    /// <summary>
    /// Hides every earlier idle and walking pose before showing walkingFive, because the Start
    /// branch that schedules it can leave idelFour active.
    /// </summary>
    public void WalkingFive()
    {
        CancelInvoke("WalkingFive");
        if (isWalkingFive)
        {
            idelOne.SetActive(false);
            walkingOne.SetActive(false);
            idelTwo.SetActive(false);
            walkingThree.SetActive(false);
            idelThree.SetActive(false);
            walkingFour.SetActive(false);
            idelFour.SetActive(false);
            walkingFive.SetActive(true);
        }
    }

    /// <summary>
    /// Each character handler plays the button3 click and pushes the surgery state for that
    /// character. The handlers differ only in the state they push.
    /// </summary>
    public void OnCharacterOnePress()
    {
        Debug.Log("OnCharacterOne Press");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.NoseSurgery);
    }

    public void OnCharacterTwoPress()
    {
        Debug.Log("OnCharacterTwo Press");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LipsSurgery);
    }

    public void OnCharacterThreePress()
    {
        Debug.Log("OnCharacterThree Press");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.ScarSurgeryScene);
    }

    public void OnCharacterFourPress()
    {
        Debug.Log("OnCharacterFour Press");
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.HairTransplant);
    }

    /// <summary>
    /// Hides the pop-up before pushing the mini-game state.
    /// </summary>
    public void MiniGameOnePlayed()
    {
        PopUpGameOne.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MiniGameOne);
    }

    public void MiniGameTwoPlayed()
    {
        PopUpGameTwo.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MiniGameTwo);
    }

    /// <summary>
    /// Pops the menu stack back to StartScene, whereas the other handlers in this class push a new
    /// state.
    /// </summary>
    public void LevelBack()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.StartScene);
    }

    /// <summary>
    /// Uses the button1 click, while the navigation handlers in this class use button3.
    /// </summary>
    public void PopUpSound()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button1);
    }
}
