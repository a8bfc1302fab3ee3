/*
 * Tests the patient carousel. Page reads the x position of the object named character, and the
 * pages lie 740 units apart, so page n (from 0) sits at -740·n. The tests move between pages,
 * check the start page and SelectedPatient under the video unlock flags, and follow the reward
 * video that unlocks the next patient.
 */
using UnityEngine;
using Xunit;
using S = GameManager.GameState;
using static Play;

public class PatientSelectionTests
{
	static float Page => Obj("character").transform.localPosition.x;

	[Fact]
	public void CarouselMovesBetweenFourPagesAndHidesTheArrowsAtTheEnds()
	{
		Start(S.CharacterSelection);
		Do("OnFrontButtonPress", "OnFrontButtonPress", "wait 1");
		// Two forward presses reach -1480, page three; a third reaches -2220, the last page, and
		// hides the forward arrow.
		Assert.Equal(-1480, Page, 1);
		Assert.True(Active("buttonForward") && Active("buttonback"));
		Do("OnFrontButtonPress", "wait 1");
		Assert.Equal(-2220, Page, 1);
		Assert.False(Active("buttonForward"));
		Do("OnBackButtonPress", "OnBackButtonPress", "OnBackButtonPress", "wait 1");
		Assert.Equal(0, Page, 1);
		Assert.False(Active("buttonback"));
		Assert.True(Active("buttonForward"));
		Do("LevelBack");
		Assert.Equal(S.StartScene, Top);
	}

	[Theory]
	[InlineData("", 0, 1)]
	[InlineData("CharacterTwoVideo=1", -740, 2)]
	[InlineData("CharacterTwoVideo=1 CharacterThreeVideo=1", -1480, 3)]
	[InlineData("CharacterTwoVideo=1 CharacterThreeVideo=1 CharacterFourVideo=1", -2220, 3)]
	public void StartPageAndSelectedPatientFollowTheUnlocks(string prefs, float page, int selected)
	{
		// RemoveEmptyEntries keeps the empty first case from passing an empty pref, which Start
		// could not parse. With all three flags the carousel starts on the last page, yet
		// SelectedPatient is expected to stay 3.
		Start(S.CharacterSelection, prefs.Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
		Do("wait 1");
		Assert.Equal(page, Page, 1);
		Assert.Equal(selected, Pref("SelectedPatient"));
	}

	[Fact]
	public void LockedPatientsDoNotOpenTheSurgery()
	{
		Start(S.CharacterSelection);
		Do("click characterButtonTwo", "click characterButtonThree", "click characterButtonFour");
		Assert.Equal(S.CharacterSelection, Top);
		Do("click characterButtonOne");
		Assert.Equal(S.NoseSurgery, Top);
		Assert.Equal(1, GameManager.Instance.CheckStatus);
		Assert.Equal(1, Pref("SelectedPatient"));
	}

	[Fact]
	public void OnlyTheNextPatientIsOfferedAVideoAndTheRewardUnlocksHim()
	{
		Start(S.CharacterSelection);
		// Asking for patient three's video while patient two is locked shows
		// treatPreviousPatientPopUp instead of the reward pop-up.
		Do("click 3");
		Assert.True(Active("treatPreviousPatientPopUp"));
		Assert.False(Active("rewardedPopUp"));
		Do("OnInfoOkayPress", "click 2", "OnVideoYesButtonPress");
		Assert.True(Active("rewardedPopUp") && Active("headingTwo"));
		Assert.False(Active("headingOne") || Active("buttonVideo"));
		Assert.Equal(0, Pref("CharacterTwoVideo"));
		// Before video ready, yes only shows headingTwo and saves nothing; after it the pop-up
		// offers headingOne with its video button.
		Do("OnVideoNoButtonPress", "video ready", "click 2");
		Assert.True(Active("headingOne") && Active("buttonVideo"));
		Do("OnVideoYesButtonPress");
		Assert.False(Active("rewardedPopUp") || Active("videoTwo"));
		Assert.True(Active("particleTwo"));
		// The reward saves only CharacterTwoVideo, and patient two then opens the surgery with
		// CheckStatus 2.
		Assert.Equal(1, Pref("CharacterTwoVideo"));
		Assert.Equal(0, Pref("CharacterThreeVideo"));
		Do("click characterButtonTwo");
		Assert.Equal(S.NoseSurgery, Top);
		Assert.Equal(2, GameManager.Instance.CheckStatus);
	}
}
