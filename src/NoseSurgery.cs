/*
 * Runs a nose surgery scene as a chain of timed UI steps, with tools called in turn: marker,
 * pyodine, scissor, injection, cutter, clippers (with a jump to a zoom menu and back), stitches,
 * then bandage and plaster choice, ending on a report. Most steps follow one pattern: a tool
 * animation finishes, the tray and Steps label slide back, and an Invoke after a delay calls the
 * next "Ready" method, which relabels Steps, shows the next tool and slides both out again. Update
 * polls flags on GameManager.Instance set outside this class to resume after the zoom menu, handle
 * Escape and leave the x-ray view. PlayerPrefs "SelectedPatient" (1 to 4) picks the patient
 * sprites and age and decides which unlock flag is written at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NoseSurgery : BaseMenu
{
	public GameObject oxygen;

	public GameObject eyeBlink;

	public GameObject oxygenMask;

	public GameObject tray;

	public GameObject marker;

	public GameObject markerDots;

	public GameObject iodine;

	public Sprite iodineSprite;

	public Sprite iodineRevertSprite;

	public GameObject iodineOnFace;

	public GameObject iodineSpill;

	public GameObject scissor;

	public GameObject injection;

	public GameObject cap;

	public GameObject cutter;

	public GameObject cut;

	public GameObject clipperOne;

	public GameObject clipperTwo;

	public GameObject clipperCut;

	/// <summary>
	/// Applied to clipperCut in Update once the zoom menu has returned.
	/// </summary>
	public Sprite zoomClipperCut; //clipper cut sprite used when comes back from Nose Surgerry Zoom

	public GameObject stitches;

	public GameObject stitchesTool;

	public GameObject noseHit;

	public GameObject pointedHand;

	public GameObject report;

	public GameObject backButton;

	public GameObject Chearacter2;

	public GameObject character;

	public Sprite characterOne;//-- sprite to be applied according to selected character
	public Sprite OneEyeBlink;

	public Sprite characterTwo;
	public Sprite twoEyeBlink;
	
	public Sprite characterThree;
	public Sprite threeEyeBlink;
	
	public Sprite characterFour;
	public Sprite fourEyeBlink;

    public Sprite characterOnefoot;
    public Sprite characterTwofoot;
    public Sprite characterThreefoot;
    public Sprite characterFourfoot;



    public GameObject Bandages;
	public GameObject BandageBar;

	public GameObject SunnyPlas;
	public GameObject SunnyPlasBar;
	/// <summary>
	/// Guards SelectBandage so SunnyPlasBar slides in only on the first bandage choice.
	/// </summary>
	private bool checkBandage;

	public GameObject NextButton;

	public GameObject HandOne;

	public GameObject Xray;

	public Text age;

	public GameObject Steps;
	public GameObject ProgressBar;
	public GameObject InnerProgressBar;
	public GameObject Status;
	/// <summary>
	/// Makes PlayXrayPointSound play its sound at most once per scene start.
	/// </summary>
	bool CheckPointSound;
	void Start()
	{
		// Each patient check below is separate, so a value outside 1 to 4 matches none and leaves
		// the sprites and age already set in the scene.
		CheckPointSound = false;
		GA_Analytics.LogScreen("NoseSurgery");
		//setting character accordingly when comes directly from inner chracter selcetion scene
		if (PlayerPrefs.GetInt("SelectedPatient") == 1)
		{
			character.GetComponent<Image>().sprite = characterOnefoot;
			eyeBlink.GetComponent<Image>().sprite = OneEyeBlink;
			Chearacter2.GetComponent<Image>().sprite = characterOne;
			age.text = "23";
			GA_Analytics.LogEvent("characterType", "CharacterOne", 1);
			
		}

		if (PlayerPrefs.GetInt("SelectedPatient") == 2)
		{
			character.GetComponent<Image>().sprite = characterTwofoot;
			eyeBlink.GetComponent<Image>().sprite = twoEyeBlink;
			Chearacter2.GetComponent<Image>().sprite = characterTwo;
			age.text = "25";
			
			GA_Analytics.LogEvent("characterType", "CharacterTwo", 2);
		}

		if (PlayerPrefs.GetInt("SelectedPatient") == 3)
		{
			character.GetComponent<Image>().sprite = characterThreefoot;
			eyeBlink.GetComponent<Image>().sprite = threeEyeBlink;
			Chearacter2.GetComponent<Image>().sprite = characterThree;
			age.text = "32";
			
			GA_Analytics.LogEvent("characterType", "CharacterThree", 3);
		}
        
		if (PlayerPrefs.GetInt("SelectedPatient") == 4)
		{
			character.GetComponent<Image>().sprite = characterFourfoot;
			eyeBlink.GetComponent<Image>().sprite = fourEyeBlink;
			Chearacter2.GetComponent<Image>().sprite = characterFour;
			age.text = "34";
			
			GA_Analytics.LogEvent("characterType", "CharacterFour", 4);
		}
		//setting background music
		checkBandage = false;
		// These resets matter because checkCliperOneAndTwo needs both clipper flags, and
		// EyeBlinkOn branches on countcuts.
		GameManager.Instance.isClipperOne = false;//bools to check clippers for color turn
		GameManager.Instance.isClipperTwo = false;
		GameManager.Instance.countcuts = 0;
		SoundManager.Instance.StopBgSound();
		SoundManager.Instance.PlayBackGround(0);
		// Arms the back guard that Update and LevelBack clear before calling OnBackBtnPress.
		GameManager.Instance.isBack = true;
		// Starts the blink loop: eyes shown for 0.5 s, hidden for 1.5 s, so a 2 s cycle.
		Invoke("EyeBlinkIn", 1f);
	}

	//back button press 
	void Update()
	{
		//condition to check if scene comes back from zoom nose surgery scene
		if (GameManager.Instance.isBackFromNoseSurgeryZoom == true)
		{
			// The flag is cleared first so the return handling runs once rather than every frame.
			// The nose collider is re-enabled here because NoseSurgeryZoom disabled it before
			// pushing the zoom menu.
			GameManager.Instance.isBackFromNoseSurgeryZoom = false;
			clipperCut.GetComponent<Image>().sprite = zoomClipperCut;
			clipperCut.GetComponent<Image>().SetNativeSize();//to set sprite correctly according to image
			cut.SetActive(false);
			markerDots.SetActive(false);
			Invoke("BackFromZoomScene", 1.5f);
			noseHit.GetComponent<BoxCollider2D>().enabled = true;
		}

		if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.isBack == true)
		{
			// Clearing isBack stops a held or repeated Escape from pushing the quit popup again
			// until isBack is set true once more.
			GameManager.Instance.isBack = false;
			OnBackBtnPress();
		}
		if (GameManager.Instance.CheckXray)
		{
			GameManager.Instance.CheckXray = false;
			// The coroutine leaves the x-ray view after a 6 s wait. Clearing the flag first keeps
			// it from being started every frame.
			StartCoroutine(HideXray());
		}

	}

	// set the alpha of the iodine on face to 0 so that it can be faded in later.
	void Awake()
	{
		// The third argument makes the fade ignore Time.timeScale, so it still finishes while the
		// game is paused.
		iodineOnFace.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
	}

	public void OxygenMaskPlay()
	{
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.button1);
		// The tray does not appear until the coroutine's 1.5 s wait has passed.
		StartCoroutine(EyeBlinkOn());
	}

    public void OxygenFadeIn()
    {
        // CancelInvoke drops any other pending call of the same name, so a direct call during a
        // running loop does not leave two loops running. This fade-in and fade-out pair repeats
        // with a 1 s gap between halves.
        CancelInvoke("OxygenFadeIn");//explicit cancel invoke to be invoked safely
        oxygen.GetComponent<Image>().CrossFadeAlpha(1, 0.5f, true);
        Invoke("OxygenFadeOut", 1f);
    }

    public void OxygenFadeOut()
    {
        CancelInvoke("OxygenFadeOut");//-- cancel invoke to be invoked safely
        oxygen.GetComponent<Image>().CrossFadeAlpha(0, 0.5f, true);
        Invoke("OxygenFadeIn", 1f);
    }

    public void EyeBlinkIn()
    {
        // If this is called again while the loop runs, for example by TrayBackStitches, a second
        // EyeyBlinkOut may be pending. The first one to run cancels the other, so the loop returns
        // to a single 2 s cycle.
        CancelInvoke("EyeBlinkIn");//-- cancel invoke to be invoked safely
        eyeBlink.SetActive(true);
        Invoke("EyeyBlinkOut", 0.5f);
    }

	public void EyeyBlinkOut()
	{
		CancelInvoke("EyeyBlinkOut");
		eyeBlink.SetActive(false);
		Invoke("EyeBlinkIn", 1.5f);
	}


	/// <summary>
	/// It waits in scaled time, so a paused game (timeScale 0 from OnBackBtnPress) holds the tray
	/// back until play resumes.
	/// </summary>
	IEnumerator EyeBlinkOn()
	{
		yield return new WaitForSeconds(1.5f);

		tray.GetComponent<TweenPosition>().PlayForward();
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.bandageApply);
		// countcuts of 4 or more shows the pointer and steps bar. A lower value shows HandOne and
		// the progress bar instead. Start and OnNextButtonPress reset it to 0.
		if (GameManager.Instance.countcuts >= 4)
		{
			// After the x-ray path the Steps label already reads "Marker", so this branch shows it
			// along with the pointer.
			pointedHand.SetActive(true);
			Steps.GetComponent<TweenPosition>().PlayForward();
		}
		else
		{
			HandOne.SetActive(true);
			ProgressBar.SetActive(true);
		}
		
	}

	public void MarkerSound()
	{
		CancelInvoke("MarkerSound");
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.markerSound);
	}

	public void PlayMarkerEffect()
	{
		Invoke("MarkerSound", 1.8f);
		// The TweenPosition indices depend on the order the tweens are attached to each tool. Here
		// 0 moves the marker in, and the return tween is used at index 2 below.
		marker.GetComponents<TweenPosition>()[0].PlayForward();
		markerDots.GetComponent<TweenScale>().PlayForward();
	}

	public void MarkerAndTrayReturn()
	{
		// Starting the return tween from the current position stops the marker from jumping to a
		// stored start point before it moves back.
		marker.GetComponents<TweenPosition>()[2].from = marker.transform.localPosition;
		marker.GetComponents<TweenPosition>()[2].PlayForward();
		// The 3.5 s delay gives the marker time to return before the tray slides away. After that
		// the pyodine step is set up 2 s later.
		Invoke("TrayReverse", 3.5f);
	}

	public void TrayReverse()
	{
		CancelInvoke("TrayReverse");
		tray.GetComponent<TweenPosition>().PlayReverse();
		Steps.GetComponent<TweenPosition>().PlayReverse();
		Invoke("GetIodineReady", 2);
	}

	public void GetIodineReady()
	{
		CancelInvoke("GetIodineReady");
		marker.SetActive(false);
		// Child 0 of Steps holds the Text that names the current tool. Each Ready method
		// overwrites it.
		Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Pyodine";
		iodine.SetActive(true);
		pointedHand.SetActive(true);
		tray.GetComponent<TweenPosition>().PlayForward();
		Steps.GetComponent<TweenPosition>().PlayForward();
	}

	public void IodineTextureChange()
	{
		iodine.GetComponent<Image>().sprite = iodineSprite;
		iodine.GetComponent<Image>().SetNativeSize();
	}

	public void IodineOnFace()
	{
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.iodineSound);
		// The fade-in and the delay below are both 2.5 s, so the spill animation switches over
		// just as the stain is fully visible.
		iodineOnFace.GetComponent<Image>().CrossFadeAlpha(1, 2.5f, true);
		iodineSpill.GetComponents<TweenScale>()[1].PlayForward();
		Invoke("IodineBackToState", 2.5f);
	}

	public void IodineBackToState()
	{
		CancelInvoke("IodineBackToState");
		// Disabling tween 1 before playing tween 2 keeps the two scale tweens from fighting over
		// the spill's scale.
		iodineSpill.GetComponents<TweenScale>()[1].enabled = false;
		iodineSpill.GetComponents<TweenScale>()[2].PlayForward();
		// Timeline from IodineOnFace to the scissor step is 2.5 + 1 + 1 + 2 s, so 6.5 s.
		Invoke("IodineRevertSprite", 1);
	}

	public void IodineRevertSprite()
	{
		CancelInvoke("IodineRevertSprite");
		iodine.GetComponent<Image>().sprite = iodineRevertSprite;
		iodine.GetComponent<Image>().SetNativeSize();
		// The iodine bottle's tween index 1 is its return path, started from wherever the bottle
		// now sits.
		iodine.GetComponents<TweenPosition>()[1].from = iodine.transform.localPosition;
		iodine.GetComponents<TweenPosition>()[1].PlayForward();
		Invoke("TrayReverseAgain", 1);
	}

	public void TrayReverseAgain()
	{
		CancelInvoke("TrayReverseAgain");
		tray.GetComponent<TweenPosition>().PlayReverse();
		Steps.GetComponent<TweenPosition>().PlayReverse();
		Invoke("GetScissorReady", 2);
	}

	public void GetScissorReady()
	{
		CancelInvoke("TrayReverseAgain");
		iodine.SetActive(false);
		Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Scissor";
		scissor.SetActive(true);
		pointedHand.SetActive(true);
		tray.GetComponent<TweenPosition>().PlayForward();
		Steps.GetComponent<TweenPosition>().PlayForward();
	}

	public void FadeIodineOnNose()
	{
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.cottonRub);
		iodineOnFace.GetComponent<Image>().CrossFadeAlpha(0, 2.5f, true);
		// The wait is 1 s longer than the 2.5 s fade, so the scissor leaves only after the stain
		// is gone.
		Invoke("ScissorBackToTray", 3.5f);
	}

	public void ScissorBackToTray()
	{
		CancelInvoke("ScissorBackToTray");
		// The rotation tween is stopped first so the scissor stops turning while it travels back.
		scissor.GetComponent<TweenRotation>().enabled = false;
		scissor.GetComponents<TweenPosition>()[1].from = scissor.transform.localPosition;
		scissor.GetComponents<TweenPosition>()[1].PlayForward();
	}

	public void TrayBackAgain()
	{
		tray.GetComponent<TweenPosition>().PlayReverse();
		Steps.GetComponent<TweenPosition>().PlayReverse();
		// A 2 s wait lets the tray finish sliding back before it comes out again with the
		// injection.
		Invoke("InjectionReady", 2);
	}

	public void InjectionReady()
	{
		CancelInvoke("InjectionReady");
		scissor.SetActive(false);
		
		Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Injection";
		
		injection.SetActive(true);
		pointedHand.SetActive(true);
		tray.GetComponent<TweenPosition>().PlayForward();
		Steps.GetComponent<TweenPosition>().PlayForward();
	}

	public void TrayReturnWithInjection()
	{
		tray.GetComponent<TweenPosition>().PlayReverse();
		Steps.GetComponent<TweenPosition>().PlayReverse();
		// This step and the cutter and clipper steps use a shorter 1.5 s gap than the 2 s used
		// elsewhere.
		Invoke("CutterReady", 1.5f);
	}

	public void CutterReady()
	{
		CancelInvoke("CutterReady");
		injection.SetActive(false);
		
		Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Cutter";
		
		cutter.SetActive(true);
		pointedHand.SetActive(true);
		tray.GetComponent<TweenPosition>().PlayForward();
		Steps.GetComponent<TweenPosition>().PlayForward();
	}

	public void CutetrSound()
	{
		CancelInvoke("CutetrSound");
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.bandageApply);
	}

	public void ToolCutterAndNoseCutEffect()
	{
		// Cutter tween 0 runs from the current position, so the cut follows wherever the cutter
		// was left. The cut mark scales in at the same time, and the sound is delayed 1.5 s.
		cutter.GetComponents<TweenPosition>()[0].from = cutter.transform.localPosition;
		cutter.GetComponents<TweenPosition>()[0].PlayForward();
		cut.GetComponent<TweenScale>().PlayForward();
		Invoke("CutetrSound", 1.5f);
	}

	public void CutterBackToTray()
	{
		// Cutter tween 2 is the way back to the tray. The tray leaves 2.5 s later, and the
		// clippers appear 1.5 s after that.
		cutter.GetComponents<TweenPosition>()[2].from = cutter.transform.localPosition;
		cutter.GetComponents<TweenPosition>()[2].PlayForward();
		Invoke("TrayReturnWithCutter", 2.5f);
	}

	public void TrayReturnWithCutter()
	{
		tray.GetComponent<TweenPosition>().PlayReverse();
		Steps.GetComponent<TweenPosition>().PlayReverse();
		Invoke("ClipperReady", 1.5f);
	}
	public void ClipperReady()
	{
		cutter.SetActive(false);
		Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Clipper";
		clipperOne.SetActive(true);
		clipperTwo.SetActive(true);
		pointedHand.SetActive(true);
		tray.GetComponent<TweenPosition>().PlayForward();
		Steps.GetComponent<TweenPosition>().PlayForward();
	}

	public void checkCliperOneAndTwo()
	{

		// Both flags live on GameManager.Instance and are reset in Start, so the stretch starts
		// only once both clippers have been placed. If two calls land within the 0.5 s delay, the
		// first ClipperStretch cancels the second.
		if (GameManager.Instance.isClipperOne && GameManager.Instance.isClipperTwo)
		{
			Invoke("ClipperStretch", 0.5f);
		}
	}

	public void ClipperStretch()
	{
		CancelInvoke("ClipperStretch");
		clipperOne.GetComponent<TweenScale>().PlayForward();
		clipperTwo.GetComponent<TweenScale>().PlayForward();
		clipperCut.SetActive(true);
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.skinClipper);
		// The zoom menu opens 1 s after the stretch begins.
		Invoke("NoseSurgeryZoom", 1f);
	}

	public void NoseSurgeryZoom()
	{
		CancelInvoke("NoseSurgeryZoom");
		// The nose collider is turned off while the zoom menu is on top. Update turns it back on
		// when isBackFromNoseSurgeryZoom is raised.
		noseHit.GetComponent<BoxCollider2D>().enabled = false;
		MenuManager.Instance.PushMenu(GameManager.GameState.NoseSurgeryZoom);
	}

	public void BackFromZoomScene()
	{
		CancelInvoke("BackFromZoomScene");
		// The clippers close by reversing their stretch, and the cut mark that Update hid is shown
		// again.
		clipperOne.GetComponent<TweenScale>().PlayReverse();
		clipperTwo.GetComponent<TweenScale>().PlayReverse();
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.bandageApply);
		clipperCut.SetActive(false); ;
		cut.SetActive(true);
		// Tween index 1 on each clipper is its return path, started from the clipper's current
		// position.
		clipperOne.GetComponents<TweenPosition>()[1].from = clipperOne.transform.localPosition;
		clipperOne.GetComponents<TweenPosition>()[1].PlayForward();
		clipperTwo.GetComponents<TweenPosition>()[1].from = clipperTwo.transform.localPosition;
		clipperTwo.GetComponents<TweenPosition>()[1].PlayForward();
	}

	public void TrayBackWithClipper()
	{
		tray.GetComponent<TweenPosition>().PlayReverse();
		Steps.GetComponent<TweenPosition>().PlayReverse();
		Invoke("GetStitchesReady", 2);
	}

	public void GetStitchesReady()
	{
		CancelInvoke("GetStitchesReady");
		clipperOne.SetActive(false);
		clipperTwo.SetActive(false);
		Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Stitches";
		stitchesTool.SetActive(true);
		pointedHand.SetActive(true);
		tray.GetComponent<TweenPosition>().PlayForward();
		Steps.GetComponent<TweenPosition>().PlayForward();
	}

	public void StitchesToolStitches()
	{
		stitchesTool.GetComponents<TweenPosition>()[1].PlayForward();
		StartCoroutine(StitchesAppear());
	}

	/// <summary>
	/// Fill rises 0.2, 0.4, 0.5, 0.6, 0.8, 0.9, 1 at 0.5 s steps, so it is full 3 s in. The tool
	/// leaves 1.5 s later, at 4.5 s. The second stitching sound plays at 0.8 fill, 2 s in.
	/// </summary>
	IEnumerator StitchesAppear()
	{
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.stitchingTool);

		
		stitches.GetComponent<Image>().fillAmount = 0.2f;
		yield return new WaitForSeconds(0.5f);
		stitches.GetComponent<Image>().fillAmount = 0.4f;
		yield return new WaitForSeconds(0.5f);
		stitches.GetComponent<Image>().fillAmount = 0.5f;
		yield return new WaitForSeconds(0.5f);
		stitches.GetComponent<Image>().fillAmount = 0.6f;
		yield return new WaitForSeconds(0.5f);
		stitches.GetComponent<Image>().fillAmount = 0.8f;
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.stitchingTool);
		yield return new WaitForSeconds(0.5f);
		stitches.GetComponent<Image>().fillAmount = 0.9f;
		yield return new WaitForSeconds(0.5f);
		stitches.GetComponent<Image>().fillAmount = 1;
		yield return new WaitForSeconds(1.5f);
		stitchesTool.GetComponents<TweenPosition>()[2].from = stitchesTool.transform.localPosition;
		stitchesTool.GetComponents<TweenPosition>()[2].PlayForward();
		// The rotation tween is turned off once the return starts so the tool stops swinging.
		stitchesTool.GetComponent<TweenRotation>().enabled = false;
	}

	public void TrayBackStitches()
	{
		tray.GetComponent<TweenPosition>().PlayReverse();
		Steps.GetComponent<TweenPosition>().PlayReverse();
		// This restarts the eye blink as the dressing stage begins, with no further tool step.
		Invoke("EyeBlinkIn", 0.5f);
		Debug.Log("Tray Back Stitches");
		ShowBandageBar();
	}

	public void ShowBandageBar()
    {
		BandageBar.GetComponent<TweenPosition>().PlayForward();
    }

	public void BackToLevelSelection()
	{
		CancelInvoke("BackToLevelSelection");
		// Only CheckStatus values 2 and 1 add a line. Any other value leaves the status text as it
		// is. The += appends, so a second call would add the line again.
		if(GameManager.Instance.CheckStatus == 2)
{
			Status.GetComponent<Text>().text += "Please shift him to next ward";
}
else if(GameManager.Instance.CheckStatus == 1)
{
	Status.GetComponent<Text>().text += "Please shift her to next ward";
}
		report.SetActive(true);
		// With RateUs still 0, the rate prompt opens only when this counter is exactly 2, so on
		// the second completion while GameManager keeps its count.
		GameManager.Instance.globalCounter++;
		// An interstitial is shown unless RemoveAds has been set to something other than 0.
		if (PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			ConsoliAds.Instance.ShowInterstitial(0);
		}

		if (PlayerPrefs.GetInt("RateUs") == 0 && GameManager.Instance.globalCounter == 2 )
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.RateUs);
		}
		// Hiding the back button matters because OnBackBtnPress ignores back presses once the
		// report is visible.
		backButton.SetActive(false);
		SoundManager.Instance.StopBgSound();
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.levelComplete);
	}

	public void OnNextButtonPress()
	{
		// Finishing with patient 1 unlocks the video flag for patient 2, and so on up to patient
		// 4. Patient 4 sets no such flag.
		if(PlayerPrefs.GetInt("SelectedPatient") == 1)
		{
			PlayerPrefs.SetInt("CharacterTwoVideo", 1);
		}

		if(PlayerPrefs.GetInt("SelectedPatient") == 2)
		{
			PlayerPrefs.SetInt("CharacterThreeVideo", 1);
		}

		if(PlayerPrefs.GetInt("SelectedPatient") == 3)
		{
			PlayerPrefs.SetInt("CharacterFourVideo", 1);
		}
		
		PlayerPrefs.SetInt("levelTwo", 1);
		// Save writes the unlock flags to disk before the menu change.
		PlayerPrefs.Save();
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.button3);
		// countcuts is cleared so the next scene starts in the HandOne and progress-bar branch of
		// EyeBlinkOn.
		GameManager.Instance.countcuts = 0;
		MenuManager.Instance.PopMenuToState(GameManager.GameState.CharacterSelection);

	}

	public override void OnBackBtnPress()
	{
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.button3);
		Debug.Log("Why am called ??? ->  " + gameObject.name);
		// With the report showing, a back press only plays the click. Otherwise the game is paused
		// with timeScale 0, which also holds every pending Invoke and WaitForSeconds in this class
		// until the time scale is raised again.
		if (!report.activeSelf)
		{
			Time.timeScale = 0;
			MenuManager.Instance.PushMenu(GameManager.GameState.QuitPopUp);
		}
	}

	public void LevelBack()
	{
		// Uses the same isBack guard as Escape in Update, so the on-screen button and the key
		// cannot both open the popup.
		if (GameManager.Instance.isBack == true)
		{
			GameManager.Instance.isBack = false;
			OnBackBtnPress();
		}
	}

	public void SelectBandage (GameObject bandage)
	{
		// The bandage's name must match a child of Bandages named "1" to "5". For example, "3"
		// turns on child 3 and turns off children 1, 2, 4 and 5.
		Bandages.transform.Find(bandage.transform.name.ToString()).gameObject.SetActive(true);
		for (int i = 1; i <= 5; i++) {
			if (i.ToString() == bandage.transform.name.ToString()) {
				Debug.Log("Do nothing");
			}
			else {
				Bandages.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
		}

		// Only the first bandage choice brings in the plaster bar. Later choices just swap the
		// visible bandage.
		if (checkBandage == false)
		{
			SunnyPlasBar.GetComponent<TweenPosition>().PlayForward();
			checkBandage = true;
		}
	}

	public void SelectSunnyPlas (GameObject bandage)
	{
		// Uses the same name matching as SelectBandage, but on the children of SunnyPlas.
		SunnyPlas.transform.Find(bandage.transform.name.ToString()).gameObject.SetActive(true);
		for (int i = 1; i <= 5; i++) {
			if (i.ToString() == bandage.transform.name.ToString()) {
				Debug.Log("Do nothing");
			}
			else {
				SunnyPlas.transform.Find(i.ToString()).gameObject.SetActive(false);
			}
		}

		// The Next button and its pop-up sound appear only on the first plaster choice, because
		// later calls find the button already active.
		if (!NextButton.activeSelf)
		{
			NextButton.SetActive(true);
			SoundManager.Instance.PlayOneShots(SoundManager.Instance.popUpSound);
		}
	}

	public void NextButtonClick ()
	{
		Debug.Log("next button clicked");
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.button1);
		Chearacter2.SetActive(false);
		BandageBar.GetComponent<TweenPosition>().PlayReverse();
		SunnyPlasBar.GetComponent<TweenPosition>().PlayReverse();
		NextButton.SetActive(false);
		// The 0.5 s delay lets both bars begin sliding out before the report appears.
		Invoke("BackToLevelSelection", 0.5f);
	}

	public void PlayXraySecondTween()
	{
		Xray.GetComponents<TweenScale>()[1].PlayForward(); 
	}
	IEnumerator HideXray()
	{
		// The delay runs in scaled time, so a pause lengthens the time the x-ray stays on screen.
		yield return new WaitForSeconds(6f);
		Xray.GetComponent<TweenScale>().PlayReverse();
		marker.SetActive(true);
		Steps.transform.GetChild(0).gameObject.GetComponent<Text>().text = "Marker";
		// GameObject.Find only returns active objects, so the object with this name must be active
		// when the coroutine gets here.
		GameObject.Find("4_ScissorForRemovingCuts").gameObject.SetActive(false);
		// This enters the tray flow at the marker step. Whether the pointer or HandOne is shown
		// depends on countcuts.
		StartCoroutine(EyeBlinkOn());
	}
	public void PlayXrayLineSound()
	{
		SoundManager.Instance.PlayOneShots(SoundManager.Instance.XrayLineSound);
	}

	public void PlayXrayPointSound()
	{
		// The flag is reset only in Start, so repeated calls within one scene play the sound once.
		if (!CheckPointSound)
		{
			SoundManager.Instance.PlayOneShots(SoundManager.Instance.XrayLineSound);
			CheckPointSound = true;
		}
		
	}
}
