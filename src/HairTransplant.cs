/*
 * Runs a scripted, timed sequence of tool animations on one scene. Each tool is swapped onto a
 * shared tray, plays its tweens and fill-in effects, and returns, after which the tray tween is
 * reversed and a delayed Invoke brings in the next tool. Public methods not called inside this
 * class are entry points triggered from elsewhere; each one starts a coroutine or an Invoke chain
 * that leads to the next step. The order the code wires together is: marker, trimmer, iodine,
 * scissor, cutter, plate, needle, drill, hair machine, then the report. All waits use scaled time,
 * so setting Time.timeScale to 0 in OnBackBtnPress freezes the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from BaseMenu and overrides its OnBackBtnPress. Sound, game state and menu navigation
/// all go through the Singleton instances of SoundManager, GameManager and MenuManager.
/// </summary>
public class HairTransplant : BaseMenu {

    /// <summary>
    /// These are scene objects assigned in the Inspector. Many steps index
    /// GetComponents&lt;TweenPosition&gt;() or GetComponents&lt;TweenRotation&gt;(), and that array
    /// follows the order of the components on the GameObject, so reordering those components
    /// changes which tween each step plays.
    /// </summary>
    public GameObject marker,markerLine, tray, trimmer, cutter, iodine, iodineSpill,scissor, plate, drillingMachine, hairMachine,character,cut, cutHeavy,iodineSpillOnHead,hairPortion,skinPortion, stitches,machineHair, hairPointer, needle, machineHole, report, backButton,hairParticles;

    /// <summary>
    /// The iodine sprite is shown while it pours and the default sprite after it returns. The side
    /// pose is set when the trimmer step begins, and the front pose is set when the drilling step
    /// begins.
    /// </summary>
    public Sprite iodineSprite,iodineSpriteDefault,characterSidePose,characterFrontPose;
	// Use this for initialization
	void Start () {
        // Stops any running background track before starting track 0, so tracks from the previous
        // scene don't overlap.
        Singleton<SoundManager>.Instance.StopBgSound();
        Singleton<SoundManager>.Instance.PlayBackGround(0);
        // Each tool step turns hairPointer on again when its tool appears on the tray.
        hairPointer.SetActive(true);
        // isBack gates both the Escape path and LevelBack. Both clear it before opening the popup,
        // and within this class it is set true only here.
        Singleton<GameManager>.Instance.isBack = true;

    }

    void Update()
    {
        // On Android, the system back button also arrives as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && Singleton<GameManager>.Instance.isBack)
        {
            Singleton<GameManager>.Instance.isBack = false;
            OnBackBtnPress();
        }
    }

    private void Awake()
    {
        // Awake runs before Start, so the head overlay is already invisible on the first frame.
        // CrossFadeAlpha changes the CanvasRenderer alpha rather than Image.color, which lets the
        // later fades to 1 and back to 0 work from this starting point.
        iodineSpillOnHead.GetComponent<Image>().CrossFadeAlpha(0, 0.01f, true);
    }

    public void MarkerAnimaionPlay()
    {
        StartCoroutine(MarkerLineAppear());
    }

    /// <summary>
    /// Grows the line in about 0.1 fill steps, with a marker sound on most steps; 0.6 is reached
    /// without one. The waits add up to 2.4 s before fill reaches 1. Then the marker stops
    /// animating, tilts back, returns after 1.5 s, and the tray reverses 1.5 s later.
    /// OnTrayBackMarker is then called directly, not through Invoke.
    /// </summary>
    IEnumerator MarkerLineAppear()//Marker line appear
    {
        yield return new WaitForSeconds(0.2f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 0.05f;
        yield return new WaitForSeconds(0.2f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 0.2f;
        marker.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.4f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 0.3f;
        yield return new WaitForSeconds(0.2f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 0.4f;
        yield return new WaitForSeconds(0.2f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 0.5f;
        yield return new WaitForSeconds(0.2f);
        markerLine.GetComponent<Image>().fillAmount = 0.6f;
        yield return new WaitForSeconds(0.2f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 0.7f;
        yield return new WaitForSeconds(0.2f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 0.8f;
        yield return new WaitForSeconds(0.4f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 0.9f;
        yield return new WaitForSeconds(0.2f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.markerSound);
        markerLine.GetComponent<Image>().fillAmount = 1;
        marker.GetComponent<Animator>().enabled = false;
        marker.GetComponent<TweenRotation>().PlayReverse();
        yield return new WaitForSeconds(1.5f);
        // Starting the return tween at the marker's current localPosition keeps it from jumping to
        // the tween's authored start point after the Animator has moved it.
        marker.GetComponents<TweenPosition>()[1].from = marker.transform.localPosition;
        marker.GetComponents<TweenPosition>()[1].PlayForward();
        yield return new WaitForSeconds(1.5f);
        tray.GetComponent<TweenPosition>().PlayReverse();
        yield return new WaitForSeconds(1.5f);
        OnTrayBackMarker();
    }

    /// <summary>
    /// Ends the marker step and sets up the trimmer step: the marker and its line are hidden, the
    /// character switches to the side pose, the hair and skin layers appear, and the tray plays
    /// forward with the trimmer on it.
    /// </summary>
    public void OnTrayBackMarker()//Callback
    {
        marker.SetActive(false);
        markerLine.SetActive(false);
        character.GetComponent<Image>().sprite = characterSidePose;
        trimmer.SetActive(true);
        hairPointer.SetActive(true);
        hairPortion.SetActive(true);
        skinPortion.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// The hair layer fades over 4.5 s, matching the 4.5 s Invoke. The fade ignores timeScale while
    /// the Invoke does not, so during a pause the fade still finishes on time.
    /// </summary>
    public void OnTimmerWorking()
    {
        trimmer.GetComponents<TweenPosition>()[1].PlayForward();
        hairParticles.SetActive(true);
        hairPortion.GetComponent<Image>().CrossFadeAlpha(0, 4.5f, true);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.hairTrimmer);
        Invoke("TrimmerBackToTray", 4.5f);
    }

    public void TrimmerBackToTray()
    {
        // Cancelling first means a direct call made before the timer fires does not lead to a
        // second run when the pending Invoke arrives.
        CancelInvoke("TrimmerBackToTray");
        hairParticles.SetActive(false);
        // Tween 1 is disabled so it stops moving the trimmer, and tween 2 then starts from
        // wherever tween 1 left it.
        trimmer.GetComponents<TweenPosition>()[1].enabled = false;
        trimmer.GetComponents<TweenPosition>()[2].from = trimmer.transform.localPosition;
        trimmer.GetComponents<TweenPosition>()[2].ResetAndPlay();
    }

    /// <summary>
    /// The tray reverses, and the iodine bottle is put on the tray 1 s later.
    /// </summary>
    public void TrayBackWithTrimmer()
    {
        tray.GetComponent<TweenPosition>().PlayReverse();
        Invoke("IodineAppearOnTray", 1.0f);
    }
    /// <summary>
    /// Reached 1.5 s after TrayBackWithScissor. As in the other tray steps, the previous tool (the
    /// scissor) is hidden here, while the tray is out of view, not when it returns.
    /// </summary>
    public void TrayAppearWithCutter()
    {
        CancelInvoke("TrayAppearWithCutter");
        cutter.SetActive(true);        
        hairPointer.SetActive(true);
        scissor.SetActive(false);
        tray.GetComponent<TweenPosition>().PlayForward();
    }

    public void OnCutterWorking()
    {
        StartCoroutine(CutAppear());
    }

    /// <summary>
    /// After 0.5 s, fill rises from 0 to 1 in ten 0.4 s steps (4.0 s), with a sound at fills 0,
    /// 0.4, 0.8 and 1. After 0.6 s more, the cutter moves back from its current position and its
    /// rotation reverses.
    /// </summary>
    IEnumerator CutAppear()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.bandageApply);
        cutter.GetComponents<TweenPosition>()[1].PlayForward();
        cut.GetComponent<Image>().fillAmount = 0.0f;
        yield return new WaitForSeconds(0.4f);
        cut.GetComponent<Image>().fillAmount = 0.1f;
        yield return new WaitForSeconds(0.4f);
        cut.GetComponent<Image>().fillAmount = 0.2f;
        yield return new WaitForSeconds(0.4f);
        cut.GetComponent<Image>().fillAmount = 0.3f;
        yield return new WaitForSeconds(0.4f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.bandageApply);
        cut.GetComponent<Image>().fillAmount = 0.4f;
        yield return new WaitForSeconds(0.4f);
        cut.GetComponent<Image>().fillAmount = 0.5f;
        yield return new WaitForSeconds(0.4f);
        cut.GetComponent<Image>().fillAmount = 0.6f;
        yield return new WaitForSeconds(0.4f);
        cut.GetComponent<Image>().fillAmount = 0.7f;
        yield return new WaitForSeconds(0.4f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.bandageApply);
        cut.GetComponent<Image>().fillAmount = 0.8f;
        yield return new WaitForSeconds(0.4f);
        cut.GetComponent<Image>().fillAmount = 0.9f;
        yield return new WaitForSeconds(0.4f);
        cut.GetComponent<Image>().fillAmount = 1;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.bandageApply);
        yield return new WaitForSeconds(0.6f);
        cutter.GetComponents<TweenPosition>()[2].from = cutter.transform.localPosition;
        cutter.GetComponents<TweenPosition>()[2].ResetAndPlay();
        cutter.GetComponents<TweenRotation>()[0].PlayReverse();
    }

    /// <summary>
    /// The tray reverses, and the plate appears 1 s later.
    /// </summary>
    public void TrayBackWithCutter()
    {
        tray.GetComponent<TweenPosition>().PlayReverse();
        Invoke("PlateAppearOnTray", 1.0f);
    }

    public void IodineAppearOnTray()
    {
        trimmer.SetActive(false);
        iodine.SetActive(true);
        hairPointer.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// SetNativeSize resizes the RectTransform to the new sprite, since the pouring sprite and the
    /// default sprite differ in size. The chain then runs on timers: the spill on the head starts
    /// at 2.5 s, the spill stops at 5.5 s, and the bottle returns at 8.0 s.
    /// </summary>
    public void IodineChangeSprite()
    {
        iodine.GetComponent<Image>().sprite = iodineSprite;
        iodine.GetComponent<Image>().SetNativeSize();
        iodineSpill.GetComponents<TweenScale>()[0].PlayForward();
        Invoke("IodineSpillOnFaceAnimation", 2.5f);
    }

    public void IodineSpillOnFaceAnimation()
    {
        CancelInvoke("IodineSpillOnFaceAnimation");
        // The head overlay fades to full alpha over 4.1 s, which outlasts the 3 s until
        // SpillOffAndBackToTray runs.
        iodineSpillOnHead.GetComponent<Image>().CrossFadeAlpha(1, 4.1f, true);
        iodineSpill.GetComponents<TweenScale>()[1].PlayForward();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.iodineSound);
        Invoke("SpillOffAndBackToTray", 3.0f);
    }

    public void SpillOffAndBackToTray()
    {
        CancelInvoke("SpillOffAndBackToTray");
        // Scale tween 1 is disabled before tween 0 plays in reverse so that the two don't fight
        // over the spill's scale.
        iodineSpill.GetComponents<TweenScale>()[1].enabled = false;
        iodineSpill.GetComponents<TweenScale>()[0].PlayReverse();
        Invoke("IodineBackToTray", 2.5f);
    }

    public void IodineBackToTray()
    {
        CancelInvoke("IodineBackToTray");
        // The default sprite and its native size are restored before the return tween, so the
        // bottle on the tray has its normal look.
        iodine.GetComponent<Image>().sprite = iodineSpriteDefault;
        iodine.GetComponent<Image>().SetNativeSize();
        iodine.GetComponents<TweenPosition>()[1].from = iodine.transform.localPosition;
        iodine.GetComponents<TweenPosition>()[1].ResetAndPlay();
        iodine.GetComponents<TweenRotation>()[0].PlayReverse();
    }

    /// <summary>
    /// This gap of 2 s is longer than the 1 to 1.5 s used by the other tray swaps.
    /// </summary>
    public void TrayBackWithIodine()
    {
        tray.GetComponent<TweenPosition>().PlayReverse();
        Invoke("ScissorOnTray", 2.0f);
    }

    public void ScissorOnTray()
    {
        CancelInvoke("ScissorOnTray");
        iodine.SetActive(false);
        scissor.SetActive(true);
        hairPointer.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
    }
    public void OnScissorCollide()
    {
        // The scissor's first rotation tween plays while the head overlay fades back to alpha 0
        // over 4.1 s. IodineSpillFade runs 3 s later, and ScissorBackToTray runs 1 s after that,
        // at 4 s.
        scissor.GetComponents<TweenRotation>()[0].PlayForward();
        iodineSpillOnHead.GetComponent<Image>().CrossFadeAlpha(0, 4.1f, true);
        Invoke("IodineSpillFade", 3.0f);
    }

    public void IodineSpillFade()
    {
        CancelInvoke("IodineSpillfade");
        scissor.GetComponents<TweenRotation>()[0].enabled = false;
        Invoke("ScissorBackToTray", 1.0f);
    }

    public void ScissorBackToTray()
    {
        CancelInvoke("ScissorBackToTray");
        // The return tween starts from the scissor's current position. It is started with
        // PlayForward, not ResetAndPlay, so a repeat call does not restart it from the beginning.
        scissor.GetComponents<TweenPosition>()[1].from = scissor.transform.localPosition;
        scissor.GetComponents<TweenPosition>()[1].PlayForward();
    }

    /// <summary>
    /// The tray reverses, and the cutter appears 1.5 s later.
    /// </summary>
    public void TrayBackWithScissor()
    {
        tray.GetComponent<TweenPosition>().PlayReverse();
        Invoke("TrayAppearWithCutter", 1.5f);
    }

    /// <summary>
    /// The cutter is hidden and the plate is shown while the tray is reversed out, then the tray
    /// plays forward again.
    /// </summary>
    public void PlateAppearOnTray()
    {
        CancelInvoke("PlateAppearOnTray");
        cutter.SetActive(false);
        plate.SetActive(true);
        hairPointer.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
    }

    public void PlateBackToTray()
    {
        // The plate's return starts where the plate currently sits and restarts from the beginning
        // through ResetAndPlay.
        plate.GetComponents<TweenPosition>()[1].from = plate.transform.localPosition;
        plate.GetComponents<TweenPosition>()[1].ResetAndPlay();
    }

    public void PlateReturnWithTray()
    {
        // The tray reverses, and the needle appears 1.5 s later.
        tray.GetComponent<TweenPosition>().PlayReverse();
        Invoke("ResetTrayWithNeedle", 1.5f);
    }

    public void ResetTrayWithNeedle()
    {
        CancelInvoke("ResetTrayWithNeedle");
        plate.SetActive(false);
        needle.SetActive(true);
        hairPointer.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
    }

    public void DoingTheStichesProcess()
    {
        StartCoroutine(StitchesStart());
    }

    /// <summary>
    /// Fill goes from 0 to 1 in ten 0.1 s steps (1.0 s), with a sound at fills 0, 0.5 and 0.9. Then
    /// the needle's rotation is disabled and it returns from its current position.
    /// </summary>
    IEnumerator StitchesStart()
    {
        needle.GetComponents<TweenPosition>()[1].from = needle.transform.localPosition;
        needle.GetComponents<TweenPosition>()[1].ResetAndPlay();
        needle.GetComponents<TweenRotation>()[0].PlayForward();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.stitchingTool);
        stitches.GetComponent<Image>().fillAmount = 0;
        yield return new WaitForSeconds(0.10f);
        stitches.GetComponent<Image>().fillAmount = 0.1f;
        yield return new WaitForSeconds(0.10f);
        stitches.GetComponent<Image>().fillAmount = 0.2f;
        yield return new WaitForSeconds(0.10f);
        stitches.GetComponent<Image>().fillAmount = 0.3f;
        yield return new WaitForSeconds(0.10f);
        stitches.GetComponent<Image>().fillAmount = 0.4f;
        yield return new WaitForSeconds(0.10f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.stitchingTool);
        stitches.GetComponent<Image>().fillAmount = 0.5f;
        yield return new WaitForSeconds(0.10f);
        stitches.GetComponent<Image>().fillAmount = 0.6f;
        yield return new WaitForSeconds(0.10f);
        stitches.GetComponent<Image>().fillAmount = 0.7f;
        yield return new WaitForSeconds(0.10f);
        stitches.GetComponent<Image>().fillAmount = 0.8f;
        yield return new WaitForSeconds(0.10f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.stitchingTool);
        stitches.GetComponent<Image>().fillAmount = 0.9f;
        yield return new WaitForSeconds(0.10f);
        stitches.GetComponent<Image>().fillAmount = 1;
        needle.GetComponents<TweenRotation>()[0].enabled = false;
        needle.GetComponents<TweenPosition>()[2].from = needle.transform.localPosition;
        needle.GetComponents<TweenPosition>()[2].ResetAndPlay();
    }

    /// <summary>
    /// The HairSampling state is pushed on top of this menu, and the Invoke that brings the drill
    /// onto the tray is still scheduled 1.5 s later.
    /// </summary>
    public void NeedleBackToTray()
    {
        tray.GetComponent<TweenPosition>().PlayReverse();
        ///////sample hair
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.HairSampling);
        ///////sample hair
        Invoke("DrillMachineAppearOnTray", 1.5f);
    }

    /// <summary>
    /// Switches from the side view to the front view: the hair, skin, stitches and cut layers are
    /// hidden, the marker line is shown again, and the character sprite is set to the front pose.
    /// </summary>
    public void DrillMachineAppearOnTray()
    {
        CancelInvoke("DrillMachineAppearOnTray");
        needle.SetActive(false);
        drillingMachine.SetActive(true);
        markerLine.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
        hairPortion.SetActive(false);
        skinPortion.SetActive(false);
        stitches.SetActive(false);
        cut.SetActive(false);
        hairPointer.SetActive(true);
        character.GetComponent<Image>().sprite = characterFrontPose;
    }

    public void DrillingMachineStartOne()
    {
        StartCoroutine(DrillingMachineOne());
    }

    /// <summary>
    /// Fill rises by 0.1 each second and reaches 1 at 10 s. Drill sounds play at 0, 2, 4, 5, 8 and
    /// 9 s, and tween 2 plays at the 5 s mark. At 11 s the drill returns from its current position,
    /// and its sprite animation and first rotation tween are turned off.
    /// </summary>
    IEnumerator DrillingMachineOne()
    {
        drillingMachine.GetComponents<TweenPosition>()[1].from = drillingMachine.transform.localPosition;
        drillingMachine.GetComponents<TweenPosition>()[1].ResetAndPlay();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.skullDrilling);
        machineHole.GetComponent<Image>().fillAmount = 0;
        yield return new WaitForSeconds(1f);
        machineHole.GetComponent<Image>().fillAmount = 0.1f;
        yield return new WaitForSeconds(1f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.skullDrilling);
        machineHole.GetComponent<Image>().fillAmount = 0.2f;
        yield return new WaitForSeconds(1f);
        machineHole.GetComponent<Image>().fillAmount = 0.3f;
        yield return new WaitForSeconds(1f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.skullDrilling);
        machineHole.GetComponent<Image>().fillAmount = 0.4f;
        yield return new WaitForSeconds(1f);
        machineHole.GetComponent<Image>().fillAmount = 0.5f;
        drillingMachine.GetComponents<TweenPosition>()[2].ResetAndPlay();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.skullDrilling);
        yield return new WaitForSeconds(1f);
        machineHole.GetComponent<Image>().fillAmount = 0.6f;
        yield return new WaitForSeconds(1f);
        machineHole.GetComponent<Image>().fillAmount = 0.7f;
        yield return new WaitForSeconds(1f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.skullDrilling);
        machineHole.GetComponent<Image>().fillAmount = 0.8f;
        yield return new WaitForSeconds(1f);
        machineHole.GetComponent<Image>().fillAmount = 0.9f;
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.skullDrilling);
        yield return new WaitForSeconds(1f);
        machineHole.GetComponent<Image>().fillAmount = 1;
        yield return new WaitForSeconds(1f);
        drillingMachine.GetComponents<TweenPosition>()[3].from = drillingMachine.transform.localPosition;
        drillingMachine.GetComponents<TweenPosition>()[3].ResetAndPlay();
        drillingMachine.GetComponent<SpriteAnimation>().enabled = false;
        drillingMachine.GetComponents<TweenRotation>()[0].enabled = false;
    }

    /// <summary>
    /// The tray reverses, and the hair machine appears 1.5 s later.
    /// </summary>
    public void TrayBackWithMachine()
    {
        tray.GetComponent<TweenPosition>().PlayReverse();
        Invoke("AppearTrayWithHairMachine", 1.5f);
    }

    public void AppearTrayWithHairMachine()
    {
        CancelInvoke("AppearTrayWithHairMachine");
        drillingMachine.SetActive(false);
        hairMachine.SetActive(true);
        hairPointer.SetActive(true);
        tray.GetComponent<TweenPosition>().PlayForward();
    }

    public void HairMachineStart()
    {
        StartCoroutine(HairMachine());
    }

    /// <summary>
    /// Fill rises by 0.1 each second. At 5 s, rotation 0 stops and tween 2 and rotation 1 start. At
    /// 6 s, tween 3 plays and rotation 2 is enabled. Fill reaches 1 at 10 s. At 11 s the machine
    /// returns through tween 4, so it needs five TweenPosition and three TweenRotation components
    /// in that order. The report appears at 13 s.
    /// </summary>
    IEnumerator HairMachine()
    {
        hairMachine.GetComponents<TweenPosition>()[1].from = hairMachine.transform.localPosition;
        hairMachine.GetComponents<TweenPosition>()[1].ResetAndPlay();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.laserMachine2);
        machineHair.GetComponent<Image>().fillAmount = 0;
        yield return new WaitForSeconds(1f);
        machineHair.GetComponent<Image>().fillAmount = 0.1f;
        yield return new WaitForSeconds(1f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.laserMachine2);
        machineHair.GetComponent<Image>().fillAmount = 0.2f;
        yield return new WaitForSeconds(1f);
        machineHair.GetComponent<Image>().fillAmount = 0.3f;
        yield return new WaitForSeconds(1f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.laserMachine2);
        machineHair.GetComponent<Image>().fillAmount = 0.4f;
        yield return new WaitForSeconds(1f);
        machineHair.GetComponent<Image>().fillAmount = 0.5f;
        hairMachine.GetComponents<TweenRotation>()[0].enabled = false;
        hairMachine.GetComponents<TweenPosition>()[2].from = hairMachine.transform.localPosition;
        hairMachine.GetComponents<TweenPosition>()[2].ResetAndPlay();
        hairMachine.GetComponents<TweenRotation>()[1].ResetAndPlay();
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.laserMachine2);
        yield return new WaitForSeconds(1f);
        hairMachine.GetComponents<TweenPosition>()[3].PlayForward();
        hairMachine.GetComponents<TweenRotation>()[2].enabled = true;
        machineHair.GetComponent<Image>().fillAmount = 0.6f;
        yield return new WaitForSeconds(1f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.laserMachine2);
        machineHair.GetComponent<Image>().fillAmount = 0.7f;
        yield return new WaitForSeconds(1f);
        machineHair.GetComponent<Image>().fillAmount = 0.8f;
        yield return new WaitForSeconds(1f);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.laserMachine2);
        machineHair.GetComponent<Image>().fillAmount = 0.9f;
        yield return new WaitForSeconds(1f);
        machineHair.GetComponent<Image>().fillAmount = 1;
        yield return new WaitForSeconds(1f);
        hairMachine.GetComponents<TweenPosition>()[4].from = hairMachine.transform.localPosition;
        hairMachine.GetComponents<TweenPosition>()[4].ResetAndPlay();
        hairMachine.GetComponents<TweenRotation>()[1].enabled = false;
        Invoke("BackToLevelSelection", 2.0f);
    }

    /// <summary>
    /// Shows the report and hides the back button. Once the report is active, OnBackBtnPress no
    /// longer opens the quit popup. Leaving the scene happens only in OnNextButtonPress.
    /// </summary>
    public void BackToLevelSelection()
    {
        CancelInvoke("BackToLevelSelection");
        report.SetActive(true);
        backButton.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button1);
    }

    public void OnNextButtonPress()
    {
        // Stores 1 under "levelFive". PlayerPrefs.Save writes it to disk right away, so the value
        // survives even if the app is closed before Unity's own save on quit.
        UnityEngine.PlayerPrefs.SetInt("levelFive", 1);
        UnityEngine.PlayerPrefs.Save();

        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        // Pops menus until LevelSelectionScene is reached, which also removes this level's menu.
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.LevelSelectionScene);
    }

    /// <summary>
    /// Reached from the Escape key in Update and from LevelBack. The button sound plays even when
    /// the report is up and no popup opens.
    /// </summary>
    public override void OnBackBtnPress()
    {
        Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
        // Pauses scaled time: WaitForSeconds, Invoke and scaled tweens in this level stop until
        // timeScale is set back.
        // Once the report is up, the popup is not shown.
        if (!report.activeSelf)
        {
            Time.timeScale = 0;
            Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.QuitPopUp);
        }
    }
    public void LevelBack()
    {
        // Uses the same isBack guard as the Escape path, so between them at most one quit popup
        // opens until isBack is set true again.
        if (Singleton<GameManager>.Instance.isBack)
        {
            Singleton<GameManager>.Instance.isBack = false;
            OnBackBtnPress();
        }
    }
}
