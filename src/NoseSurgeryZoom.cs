/*
 * Runs a zoomed nose surgery view as a menu in three tool steps: bone cutter, glue gun, then bone
 * platter. Each public call starts a timed chain through Invoke and coroutines that moves the tool
 * with tweens, fades in its result image and repeats a sound. Between steps the tray and step
 * label tween out, and two seconds later the next tool is shown and both tween back in. The final
 * call sets a flag on the game manager and pops this menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class NoseSurgeryZoom : BaseMenu
{
    public GameObject tray;
    /// <summary>
    /// Its first child holds the Text naming the current tool, and its TweenPosition moves together
    /// with the tray's.
    /// </summary>
    public GameObject Steps; 
    public GameObject boneHole;
    public GameObject boneCutter;
    public GameObject glue;
    public GameObject gluGun;
    public GameObject bonePlatter;
    public GameObject pointerHand;
    public GameObject background;
    public Sprite characterOneBg;
    public Sprite characterTwoBg;
    public Sprite characterThreeBg;
    public Sprite characterFourBg;


    /// <summary>
    /// Hides the bone hole and glue images at load by fading their alpha to zero, so each can later
    /// fade in as its step's result.
    /// </summary>
    void Awake()
    {
        boneHole.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
        glue.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);

    }

    // Use this for initialization
    void Start()
    {
        GA_Analytics.LogScreen("NoseSurgeryZoom");
        // Values other than 1 to 4, including 0 when the key was never stored, leave the
        // background sprite unchanged.
        if (PlayerPrefs.GetInt("SelectedPatient") == 1)
        {
            background.GetComponent<Image>().sprite = characterOneBg;
        }
        if (PlayerPrefs.GetInt("SelectedPatient") == 2)
        {
            background.GetComponent<Image>().sprite = characterTwoBg;
        }
        if (PlayerPrefs.GetInt("SelectedPatient") == 3)
        {
            background.GetComponent<Image>().sprite = characterThreeBg;
        }
        if (PlayerPrefs.GetInt("SelectedPatient") == 4)
        {
            background.GetComponent<Image>().sprite = characterFourBg;
        }
        pointerHand.SetActive(true);
    }

   

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Plays the cutter sound seven times half a second apart, which spans three seconds of the 4.5
    /// second cut.
    /// </summary>
    IEnumerator BoneCutterSound()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.cutter);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.cutter);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.cutter);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.cutter);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.cutter);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.cutter);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.cutter);
    }

    public void boneHoleFadeIn()
    {
        // Cancelling pending calls of this same method drops a duplicate queued by a repeated
        // boneAppear, so the cut runs only once.
        CancelInvoke("boneHoleFadeIn");
        // Index 2 is the cutting motion and index 1 the return motion, so this relies on the order
        // of at least three TweenPosition components on the cutter.
        boneCutter.GetComponents<TweenPosition>()[2].PlayForward();
        boneHole.GetComponent<Image>().CrossFadeAlpha(1, 4.5f, true);
        StartCoroutine(BoneCutterSound());
        // Sends the cutter back when the 4.5 second hole fade ends.
        Invoke("BoneCutterBackToTray", 4.5f);
    }

    public void boneAppear()
    {
        Invoke("boneHoleFadeIn", .5f);

    }

   
    public void BoneCutterBackToTray()
    {
        CancelInvoke("BoneCutterBackToTray");
        // Stopping the sprite animation, rotation and cutting tween freezes the cutter where it is
        // before the return tween takes over.
        boneCutter.GetComponent<SpriteAnimation>().enabled = false;
        boneCutter.GetComponent<TweenRotation>().enabled = false;

        boneCutter.GetComponents<TweenPosition>()[2].enabled = false;
        // Starting the return tween from the current position moves the cutter back from wherever
        // cutting stopped instead of jumping to a stored start point.
        boneCutter.GetComponents<TweenPosition>()[1].from = boneCutter.transform.localPosition;
        boneCutter.GetComponents<TweenPosition>()[1].PlayForward();
    } 

    public void TrayBack()
    {

        tray.GetComponent<TweenPosition>().PlayReverse();
        Steps.GetComponent<TweenPosition>().PlayReverse();
        // AppearGluGun runs two seconds after the tray and label start tweening out, then brings
        // them back in with the new tool.
        Invoke("AppearGluGun", 2f);
       

    }

    public void AppearGluGun()
    {
        CancelInvoke("AppearGluGun");
        boneCutter.SetActive(false);
        Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "glue gun";
        gluGun.SetActive(true);
        pointerHand.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
        Steps.GetComponent<TweenPosition>().PlayForward();
    }
    /// <summary>
    /// Eight glue sounds half a second apart span 3.5 seconds, while the glue image fades in over
    /// 4.5.
    /// </summary>
    IEnumerator GluGunSound()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.gluGun);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.gluGun);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.gluGun);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.gluGun);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.gluGun);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.gluGun);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.gluGun);
        yield return new WaitForSeconds(.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.gluGun);
    }

    public void GlueAppear()
    {
        glue.GetComponent<Image>().CrossFadeAlpha(1, 4.5f, true);
        StartCoroutine(GluGunSound());
        // 6.5 seconds is two seconds after the 4.5 second glue fade completes.
        Invoke("GluAnimationOff", 6.5f);
    }
    public void GluAnimationOff()
    {
        CancelInvoke("GluAnimationOff");
        gluGun.GetComponent<Animator>().enabled = false;
        // Hides the gun's child named glue, then returns the gun with its second tween from where
        // it now stands, as with the cutter.
        gluGun.transform.Find("glue").gameObject.SetActive(false);
        gluGun.GetComponents<TweenPosition>()[1].from = gluGun.transform.localPosition;
        gluGun.GetComponents<TweenPosition>()[1].PlayForward();
    }

    public void TrayBackWithGluGun()
    {

        tray.GetComponent<TweenPosition>().PlayReverse();
        Steps.GetComponent<TweenPosition>().PlayReverse();
        // Same two-second hand-off as TrayBack, this time leading to the bone platter step.
        Invoke("BonePlatterAppear", 2f);


    }

    public void BonePlatterAppear()
    {
        CancelInvoke("BonePlatterAppear");
        gluGun.SetActive(false);
        Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "bone platter";
        bonePlatter.SetActive(true);
        pointerHand.SetActive(true);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.bonePieceAttach);
        tray.GetComponent<TweenPosition>().PlayForward();
        Steps.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Last step, once the bone platter is in place: NoseSurgery, still on screen below, carries on.
    /// </summary>
    public void BackToNoseSurgery()
    {
        Singleton<GameManager>.Instance.isBackFromNoseSurgeryZoom = true;
        Singleton<MenuManager>.Instance.PopMenu();
    }

}
