/*
 * Tests the nose surgery, whose steps advance by Play commands and timed waits. Rubs builds
 * repeated rub commands on one cut for the cut scissor, and Zoom runs the zoomed scene from bone
 * cutter to glue gun. The first test chains everything from patient two to the report and patient
 * three's unlock; the others check single steps alone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameManager.GameState;
using static Play;

public class NoseSurgeryTests
{
	static IEnumerable<string> Rubs(int cut, int times) => Enumerable.Repeat("rub 4_ScissorForRemovingCuts " + cut, times);

	static readonly string[] Zoom =
	{
		"boneAppear", "wait 5.5", "TrayBack", "wait 2.5", "GlueAppear", "wait 7", "TrayBackWithGluGun", "wait 2.5",
	};

	[Fact]
	public void PatientTwoGoesThroughEverySurgeryStepToTheReportAndUnlocksPatientThree()
	{
		Start(S.CharacterSelection, "CharacterTwoVideo=1");
		Do("click characterButtonTwo", "OxygenMaskPlay", "wait 2");
		Assert.Equal("25", Text("age"));
		Assert.Equal("characterTwofoot", Image("character").sprite.name);
		Assert.True(Active("HandOne") && Active("ProgressBar"));
		// Five cuts of six rubs each, 30 rubs in all, then 8 s for the marker to come in.
		Do(Enumerable.Range(1, 5).SelectMany(cut => Rubs(cut, 6)).Append("wait 8").ToArray());
		Assert.Equal("Marker", Text("label"));
		Assert.False(Active("ProgressBar"));
		Do("PlayMarkerEffect", "MarkerAndTrayReturn", "wait 6");
		Assert.Equal("Pyodine", Text("label"));
		Do("IodineTextureChange", "IodineOnFace", "wait 7");
		Assert.Equal("Scissor", Text("label"));
		Do("FadeIodineOnNose", "wait 4", "TrayBackAgain", "wait 2.5");
		Assert.Equal("Injection", Text("label"));
		Do("TrayReturnWithInjection", "wait 2");
		Assert.Equal("Cutter", Text("label"));
		Do("ToolCutterAndNoseCutEffect", "CutterBackToTray", "wait 4.5");
		Assert.Equal("Clipper", Text("label"));
		// Both clippers on the nose plus checkCliperOneAndTwo open NoseSurgeryZoom, which Zoom
		// then runs through and leaves.
		Do("drop clipperOne noseHit", "drop clipperTwo noseHit", "checkCliperOneAndTwo", "wait 2");
		Assert.Equal(S.NoseSurgeryZoom, Top);
		Do(Zoom.Append("BackToNoseSurgery").Append("wait 2").ToArray());
		Do("TrayBackWithClipper", "wait 2.5");
		Assert.Equal("Stitches", Text("label"));
		Do("StitchesToolStitches", "wait 5");
		Assert.Equal(1, Image("stitches").fillAmount);
		Do("TrayBackStitches", "SelectBandage 2", "SelectSunnyPlas 4", "NextButtonClick", "wait 1");
		Assert.True(Active("report"));
		Assert.Equal("Please shift him to next ward", Text("Status"));
		Assert.Equal(S.NoseSurgery, Top);
		Do("OnNextButtonPress");
		Assert.Equal(S.CharacterSelection, Top);
		// Finishing patient two saves CharacterThreeVideo and levelTwo and makes patient three's
		// button clickable.
		Assert.Equal(1, Pref("CharacterThreeVideo"));
		Assert.Equal(1, Pref("levelTwo"));
		Assert.True(Obj("characterButtonThree").GetComponent<SpriteButton>().enabled);
	}

	[Fact]
	public void ZoomRunsBoneCutterGlueGunAndPlatterThenTheNoseSurgeryCarriesOn()
	{
		Start(S.NoseSurgery);
		Do("NoseSurgeryZoom");
		Assert.Equal(S.NoseSurgeryZoom, Top);
		// noseHit's collider is off while zoomed and must be on again after BackToNoseSurgery.
		Assert.False(Obj("noseHit").GetComponent<BoxCollider2D>().enabled);
		Do("boneAppear", "wait 5.5");
		Assert.Equal(1, Image("boneHole").drawnAlpha, 2);
		Do("TrayBack", "wait 2.5");
		Assert.Equal("glue gun", Text("label"));
		Do("GlueAppear", "wait 7");
		Assert.False(Active("gluGun/glue"));
		Do("TrayBackWithGluGun", "wait 2.5");
		Assert.Equal("bone platter", Text("label"));
		Assert.True(Active("bonePlatter"));
		Do("BackToNoseSurgery", "wait 2");
		Assert.Equal(S.NoseSurgery, Top);
		Assert.True(Active("cut"));
		// Returning keeps the cut but hides the clipper cut and marker dots, whose clipper cut
		// already shows zoomClipperCut.
		Assert.False(Active("clipperCut") || Active("markerDots"));
		Assert.Equal("zoomClipperCut", Image("clipperCut").sprite.name);
		Assert.True(Obj("noseHit").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void BothClippersOnTheNoseOpenTheZoomOneAloneDoesNot()
	{
		Start(S.NoseSurgery);
		Do("ClipperReady", "drop clipperOne noseHit", "checkCliperOneAndTwo", "wait 2");
		Assert.Equal(S.NoseSurgery, Top);
		// One clipper alone is locked on the nose, while the other stays draggable and the zoom
		// stays closed.
		Assert.False(Drags("clipperOne"));
		Assert.True(Drags("clipperTwo"));
		Do("drop clipperTwo noseHit", "checkCliperOneAndTwo", "wait 2");
		Assert.Equal(S.NoseSurgeryZoom, Top);
	}

	[Fact]
	public void ACutNeedsSixRubsAndTheFifthCutEndsTheStepThenTheXRayBringsTheMarker()
	{
		Start(S.NoseSurgery);
		Do("OxygenMaskPlay", "wait 2");
		// Six rubs on cut 2 and five on cut 1 must leave countcuts at 0.
		Do(Rubs(2, 6).Concat(Rubs(1, 5)).ToArray());
		Assert.Equal(0, GameManager.Instance.countcuts);
		Do(Rubs(1, 1).Concat(Rubs(2, 6)).ToArray());
		// One more rub on cut 1 and six more on cut 2 must bring countcuts to 2, with the inner
		// bar at 0.6.
		Assert.Equal(2, GameManager.Instance.countcuts);
		Assert.Equal(0.6f, Image("InnerProgressBar").fillAmount, 3);
		Do(Rubs(3, 6).Concat(Rubs(4, 6)).ToArray());
		Assert.True(Active("ProgressBar"));
		Do(Rubs(5, 6).ToArray());
		// The fifth cut hides the bar and locks the scissor. The scissor shows again between 5.5
		// and 6.1 s later, then gives way to the marker; 1.6 s on, the pointed hand and Steps
		// appear.
		Assert.False(Active("ProgressBar"));
		Assert.False(Drags("4_ScissorForRemovingCuts"));
		Do("wait 5.5");
		Assert.True(Active("4_ScissorForRemovingCuts"));
		Do("wait 0.6");
		Assert.False(Active("4_ScissorForRemovingCuts"));
		Assert.True(Active("marker"));
		Do("wait 1.6");
		Assert.True(Active("pointedHand") && Active("Steps"));
	}

	[Fact]
	public void OneBandageAndOnePlasterShowAtATimeAndTheNextButtonComesWithTheFirstPlaster()
	{
		Start(S.NoseSurgery);
		Do("SelectBandage 2", "SelectBandage 5");
		Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(1, 5).Select(i => Active("Bandages/" + i)));
		// Only the first plaster plays popUpSound and brings NextButton; a later one only swaps
		// which plaster is shown.
		Assert.Contains("popUpSound", Log(() => Do("SelectSunnyPlas 1")));
		Assert.True(Active("NextButton"));
		Assert.DoesNotContain("popUpSound", Log(() => Do("SelectSunnyPlas 3")));
		Assert.Equal(new[] { false, false, true, false, false }, Enumerable.Range(1, 5).Select(i => Active("SunnyPlas/" + i)));
	}

	[Theory]
	[InlineData("characterButtonOne", "23", "her")]
	[InlineData("characterButtonTwo", "25", "him")]
	[InlineData("characterButtonThree", "32", "her")]
	[InlineData("characterButtonFour", "34", "him")]
	public void EachPatientHasHerLookAgeAndReportLine(string button, string age, string pronoun)
	{
		// Every case seeds RemoveAds=1, so even the patients that need a video open the surgery.
		Start(S.CharacterSelection, "RemoveAds=1");
		Do("click " + button, "BackToLevelSelection");
		Assert.Equal(S.NoseSurgery, Top);
		Assert.Equal(age, Text("age"));
		Assert.Equal("Please shift " + pronoun + " to next ward", Text("Status"));
	}

	[Fact]
	public void QuitPopUpStopsTimeNoResumesYesReturnsToPatientSelection()
	{
		Start(S.CharacterSelection);
		// Opens patient one, clears four of the five cuts and presses back; the quit pop-up must
		// stop time.
		Do(Enumerable.Range(1, 4).SelectMany(cut => Rubs(cut, 6)).Prepend("click characterButtonOne").Append("LevelBack").ToArray());
		Assert.Equal(S.QuitPopUp, Top);
		Assert.Equal(0, Time.timeScale);
		Do("OnNoButtonPress");
		Assert.Equal(S.NoseSurgery, Top);
		Assert.Equal(1, Time.timeScale);
		Do("LevelBack", "OnYesButtonPress");
		Assert.Equal(S.CharacterSelection, Top);
		Assert.Equal(1, Time.timeScale);
		// Reopening patient one starts over: hand and progress bar again and no pointed hand.
		Do("click characterButtonOne", "OxygenMaskPlay", "wait 2");
		Assert.True(Active("HandOne") && Active("ProgressBar"));
		Assert.False(Active("pointedHand"));
	}
}
