/*
 * Runs a lip-filler procedure as a chain of timed steps. Each step starts from a drag hit or a
 * tween callback and ends by scheduling the next one with Invoke. The marker coroutine fills in
 * the face marking, the marker and tray go back, and the tray returns carrying the injection. Each
 * of four injection hits fades in one lip overlay; BackToBowl and BackToTray then refill the
 * syringe and advance counter, which picks the liquid sprite. After the fourth hit the towel step
 * wipes the sweat off, the report appears, and its next button saves levelThree and returns to
 * level selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LipSurgery : BaseMenu
{
    public GameObject marker;
    public GameObject markerOnFace;
    public GameObject injection;
    public GameObject uperLipOne;
    public GameObject uperLipTwo;
    public GameObject lowerLipOne;
    public GameObject lowerLipTwo;
    public GameObject liquid;
    /// <summary>
    /// BackToTray indexes this array with counter minus one, so it must hold at least four sprites.
    /// </summary>
    public Sprite[] liquidSprite;
    public GameObject sweat ;   
    /// <summary>
    /// Number of injections finished. It is increased only in BackToTray, so it reads 1 to 4, and 4
    /// ends the injection phase.
    /// </summary>
    public int counter;

    public GameObject towel;
    public GameObject tray;
    public GameObject containerBack;
    public GameObject containerFront;
    public GameObject character;
    public GameObject characterExpression;
    public GameObject lipsPointer;
    public GameObject headPointer;

    public GameObject report;
    public GameObject backButton;

    void Start()
    {
        Singleton<SoundManager>.Instance.StopBgSound();
        Singleton<SoundManager>.Instance.PlayBackGround(0);

        // isBack guards the back action. Update and LevelBack clear it before calling
        // OnBackBtnPress, so Escape or the back button leads to at most one call until it is set
        // true again.
        Singleton<GameManager>.Instance.isBack = true;
        counter = 0;
        lipsPointer.SetActive(true);
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && Singleton<GameManager>.Instance.isBack)
        {
            Singleton<GameManager>.Instance.isBack = false;
            OnBackBtnPress();
        }
    }

    void Awake()
    {
        // Awake runs before Start. It fades the sweat and all four lip overlays to alpha 0,
        // ignoring time scale, so that the later CrossFadeAlpha(1, …) calls can fade them back in.
        sweat.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        uperLipOne.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        uperLipTwo.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        lowerLipOne.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        lowerLipTwo.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
    }

    public void MarkerAnimationRun()
    {
            StartCoroutine(MarkOnFaceAppear());
    }

    IEnumerator MarkOnFaceAppear()//fills the marking on the face step by step, then sends the marker back to the tray
    {
       Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        // Each fill step plays the marker sound, waits, and raises fillAmount by 0.1. The waits
        // add up to 0.5+0.2+7×0.4+0.45+0.35 = 4.3 seconds for the whole marking.
        yield return new WaitForSeconds(0.5f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.1f; 
        // The marker's Animator runs only while the marking fills, and it is switched off again
        // after the last step.
        marker.GetComponent<Animator>().enabled = true; 
        
        yield return new WaitForSeconds(0.2f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.4f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.2f;

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.4f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.3f;

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.4f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.4f;

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.4f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.5f;

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.4f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.6f;

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.4f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.7f;

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.45f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.8f;

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.4f);
        markerOnFace.GetComponent<Image>().fillAmount = 0.9f;

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        yield return new WaitForSeconds(0.35f);
        markerOnFace.GetComponent<Image>().fillAmount = 1.0f;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        marker.GetComponent<Animator>().enabled = false;
        // Reverses the marker's rotation tween, and after 0.5 seconds MarkerBackToTray moves the
        // marker.
        marker.GetComponent<TweenRotation>().PlayReverse();
        Invoke("MarkerBackToTray", 0.5f);
    }

    public void MarkerBackToTray()
    {
        CancelInvoke("MarkerBackToTray");
        // Uses the second TweenPosition on the marker and starts it from the marker's current
        // position, so the return begins wherever the animation left it. The order of the
        // TweenPosition components therefore matters.
        marker.GetComponents<TweenPosition>()[1].from = marker.transform.localPosition;
        marker.GetComponents<TweenPosition>()[1].ResetAndPlay();

        // The tray leaves 1.5 seconds after the marker starts back, and TrayReadyWithInjection
        // follows 1.5 seconds after that.
        Invoke("TrayBackWithMarker", 1.5f);
    }

    public void TrayBackWithMarker()
    {
        CancelInvoke("TrayBackWithMarker");
        tray.GetComponent<TweenPosition>().PlayReverse();
        Invoke("TrayReadyWithInjection", 1.5f);
    }

    /// <summary>
    /// Swaps the marker for the injection and its containers, shows the lips pointer again, and
    /// plays the tray tween forward.
    /// </summary>
    public void TrayReadyWithInjection()
    {
        CancelInvoke("TrayReadyWithInjection");
        marker.SetActive(false);
        containerFront.SetActive(true);
        containerBack.SetActive(true);
        injection.SetActive(true);
        lipsPointer.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// The four hit handlers differ only in which overlay they fade. Each enables the first
    /// SpriteAnimation, fades its lip part to full over 2 seconds, and calls BackToBowl 3 seconds
    /// later.
    /// </summary>
    public void OnInjectionHit()
    {
        injection.GetComponents<SpriteAnimation>()[0].enabled = true;
        uperLipOne.GetComponent<Image>().CrossFadeAlpha(1, 2, true);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.injectionSound);
        Invoke("BackToBowl", 3.0f);
    }

    public void OnInjectionOneHit()
    {
        injection.GetComponents<SpriteAnimation>()[0].enabled = true;
        uperLipTwo.GetComponent<Image>().CrossFadeAlpha(1, 2, true);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.injectionSound);
        Invoke("BackToBowl", 3.0f);
    }

    public void OnInjectionTwoHit()
    {
        injection.GetComponents<SpriteAnimation>()[0].enabled = true;
        lowerLipOne.GetComponent<Image>().CrossFadeAlpha(1, 2, true);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.injectionSound);
        Invoke("BackToBowl", 3.0f);
    }

    public void OnInjectionThreeHit()
    {
        injection.GetComponents<SpriteAnimation>()[0].enabled = true;
        lowerLipTwo.GetComponent<Image>().CrossFadeAlpha(1, 2, true);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.injectionSound);
        Invoke("BackToBowl", 3.0f);
    }

    public void BackToBowl()
    {
        CancelInvoke("BackToBowl");
        characterExpression.SetActive(true);
        // The third TweenPosition is restarted from the injection's current position. BackToTray
        // is scheduled 3 seconds after this.
        injection.GetComponents<TweenPosition>()[2].from = injection.transform.localPosition;
        injection.GetComponents<TweenPosition>()[2].ResetAndPlay();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.iodineSound);
        Invoke("BackToTray", 3.0f);
    }

    public void InjectionEmptyToTray()
    {
        characterExpression.SetActive(false);
        // Rewinds the second SpriteAnimation to its first frame before enabling it, so that it
        // plays from the start each time.
        injection.GetComponents<SpriteAnimation>()[1].ResetToBeginning();
        injection.GetComponents<SpriteAnimation>()[1].enabled = true;
    }


    public void BackToTray()
    {
        CancelInvoke("BackToTray");
        // counter goes up once per injection. For example, after the second hit it goes from 1 to
        // 2 and the liquid shows liquidSprite[1] at native size; values above 4 match no branch
        // and leave the sprite unchanged.
        counter++;
        if (counter == 1)
        {
            liquid.GetComponent<Image>().sprite = liquidSprite[0];
            liquid.GetComponent<Image>().SetNativeSize();
        }

        if (counter == 2)
        {
            liquid.GetComponent<Image>().sprite = liquidSprite[1];
            liquid.GetComponent<Image>().SetNativeSize();
        }

        if (counter == 3)
        {
            liquid.GetComponent<Image>().sprite = liquidSprite[2];
            liquid.GetComponent<Image>().SetNativeSize();
        }

        if (counter == 4)
        {
            liquid.GetComponent<Image>().sprite = liquidSprite[3];
            liquid.GetComponent<Image>().SetNativeSize();
        }

        // The fourth TweenPosition carries the injection from where it stands back to the tray.
        injection.GetComponents<TweenPosition>()[3].from = injection.transform.localPosition;
        injection.GetComponents<TweenPosition>()[3].ResetAndPlay();
    }

    public void InjectionReadyToWorkAgain()
    {
        // For counter values other than 4, dragging is enabled again and the first SpriteAnimation
        // is rewound for the next hit. At 4 the injection phase ends and the towel step begins.
        if (counter != 4)
        {
            injection.GetComponent<BoxCollider2D>().enabled = true;
            injection.GetComponent<ToolController>().enabled =true;
            injection.GetComponent<UIDragObject>().enabled = true;
            injection.GetComponents<SpriteAnimation>()[0].ResetToBeginning();
            lipsPointer.SetActive(true);
        }
        else
        {
            // Sweat fades in over 1.1 seconds while the tray leaves, and after 1.5 seconds
            // ResetTrayWithTowel brings the tray back.
            sweat.GetComponent<Image>().CrossFadeAlpha(1,1.1f, true);
            markerOnFace.SetActive(false);
            lipsPointer.SetActive(false);
            tray.GetComponent<TweenPosition>().PlayReverse();
            Invoke("ResetTrayWithTowel", 1.5f);
        }
    }

    /// <summary>
    /// Takes the injection and containers off the tray, puts the towel on it, and shows the head
    /// pointer before the tray returns.
    /// </summary>
    public void ResetTrayWithTowel()
    {
        CancelInvoke("ResetTrayWithTowel");
        injection.SetActive(false);
        containerFront.SetActive(false);
        containerBack.SetActive(false);
        towel.SetActive(true);
        headPointer.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Plays seven rubbing sounds 0.5 seconds apart, about 3 seconds in all, which fits inside the
    /// 3.4-second towel rotation.
    /// </summary>
    IEnumerator TowelSound()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.towelRubbing);
        yield return new WaitForSeconds(0.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.towelRubbing);
        yield return new WaitForSeconds(0.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.towelRubbing);
        yield return new WaitForSeconds(0.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.towelRubbing);
        yield return new WaitForSeconds(0.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.towelRubbing);
        yield return new WaitForSeconds(0.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.towelRubbing);
        yield return new WaitForSeconds(0.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.towelRubbing);
    }

    public void TowelRotate()
    {
        // The sweat fade and the StopTowelRotation delay both use 3.4 seconds, so the sweat is
        // gone when the wiping stops.
        towel.GetComponents<TweenRotation>()[0].PlayForward();
      sweat.GetComponent<Image>().CrossFadeAlpha(0, 3.4f, true);
        StartCoroutine(TowelSound());
        Invoke("StopTowelRotation", 3.4f);
    }

    public void StopTowelRotation()
    {
        CancelInvoke("StopTowelRotation");
        // GetComponent returns the first TweenRotation, the same one played forward in
        // TowelRotate. The second TweenPosition then starts from the towel's current position.
        towel.GetComponent<TweenRotation>().enabled =false;
        towel.GetComponents<TweenPosition>()[1].from = towel.transform.localPosition;
        towel.GetComponents<TweenPosition>()[1].ResetAndPlay();
    }

    public void TrayReturnWithTowel()
    {
        // Sends the tray away, and BackToLevelSelection runs 2 seconds later.
        tray.GetComponent<TweenPosition>().PlayReverse();
        Invoke("BackToLevelSelection", 2.0f);
    }

    public void BackToLevelSelection()
    {
        CancelInvoke("BackToLevelSelection");
        // Shows the report and hides the back button. Leaving the scene waits for
        // OnNextButtonPress.
        report.SetActive(true);
        backButton.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button1);
        
    }

    public void OnNextButtonPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        // Saves levelThree=1 before leaving. LevelSelectionScene.Start reads this flag to move the
        // map to its stage-three state.
        PlayerPrefs.SetInt("levelThree", 1);
        PlayerPrefs.Save();
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.LevelSelectionScene);
    }

    public override void OnBackBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button1);
        // While the report is visible, back only plays the click and does not push the quit
        // pop-up.
        if (!report.activeSelf)
        {
            Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.QuitPopUp);
        }
    }

    public void LevelBack()
    {
        if (Singleton<GameManager>.Instance.isBack)
        {
            Singleton<GameManager>.Instance.isBack = false;
            OnBackBtnPress();
        }
    }
}
