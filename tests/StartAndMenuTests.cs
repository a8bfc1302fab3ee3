/*
 * Tests the start screen and what opens from it: play and exit, ads and the store, the rate-us
 * prompt, the quit pop-up in a surgery and the values saved on the first run. Ad and store calls
 * show only as logged text captured by Play.Log, and quitting only as Engine.QuitRequested.
 */
using UnityEngine;
using Xunit;
using S = GameManager.GameState;
using static Play;

public class StartAndMenuTests
{
	[Fact]
	public void PlayOpensPatientSelectionWithItsStartRun()
	{
		Start();
		Do("OnPlayButtonPress");
		Assert.Equal(S.CharacterSelection, Top);
		Assert.Equal(4, Menu<CharacterSelection>().foward.Length);
	}

	[Fact]
	public void ExitPopUpNoClosesItAndBackWorksAgainYesQuits()
	{
		Start();
		// Two Escapes still leave one exit pop-up, since a single No returns to StartScene.
		Do("key Escape", "key Escape");
		Assert.Equal(S.ExitPopUp, Top);
		Do("OnNoButtonPress");
		Assert.Equal(S.StartScene, Top);
		Do("key Escape");
		Assert.Equal(S.ExitPopUp, Top);
		Assert.False(Engine.QuitRequested);
		Do("OnYesButtonPress");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void StartScreenShowsTheBannerWhileAdsAreOnAndHidesTheUpgradeOnceRemoved()
	{
		Assert.Contains("ShowBanner", Log(() => Start()));
		Assert.True(Active("FullUpgrade"));
		// On the start screen OnBackBtnPress also opens the exit pop-up and logs an interstitial.
		Assert.Contains("ShowInterstitial 1", Log(() => Do("OnBackBtnPress")));
		Assert.Equal(S.ExitPopUp, Top);
		Assert.DoesNotContain("ShowBanner", Log(() => Start(S.StartScene, "RemoveAds=1")));
		Assert.False(Active("FullUpgrade"));
		Assert.DoesNotContain("ShowInterstitial", Log(() => Do("OnPlayButtonPress")));
	}

	[Fact]
	public void StoreAnswersUnpaidAPaidAnswerUnlocksPatientsAndRemovesAds()
	{
		Start();
		Assert.Contains("not paid", Log(() => Do("OnFullUpgradePress", "OnRestoreButtonPress")));
		// Purchase and restore events for any other product id change nothing; only the remove-ads
		// id below takes effect.
		GameManager.Instance.PurchaseSuccessfullEvent("com.other", "sku", 1);
		GameManager.Instance.RestorePurchaseSuccessfullEvent("com.other", "sku", 1);
		Assert.Equal(0, Pref("RemoveAds"));
		Assert.True(Active("FullUpgrade"));
		Assert.Contains("HideBanner", Log(() => GameManager.Instance.RestorePurchaseSuccessfullEvent("com.removeadds.footsurgery", "sku", 1)));
		Assert.False(Active("FullUpgrade"));

		Start();
		GameManager.Instance.PurchaseSuccessfullEvent("com.removeadds.footsurgery", "sku", 1);
		Assert.Equal(1, Pref("RemoveAds"));
		Do("OnPlayButtonPress");
		// After the purchase, patients two to four are clickable without videos, and patient four
		// can be selected.
		Assert.All(new[] { "Two", "Three", "Four" }, n => Assert.True(Obj("characterButton" + n).GetComponent<SpriteButton>().enabled));
		Do("click characterButtonFour");
		Assert.Equal(4, Pref("SelectedPatient"));
	}

	[Fact]
	public void RateUsYesOpensTheStorePageAndStopsAsking()
	{
		Start(S.NoseSurgery);
		Do("BackToLevelSelection");
		Assert.Equal(S.NoseSurgery, Top);
		Do("BackToLevelSelection");
		// The prompt comes on the second report, not the first.
		Assert.Equal(S.RateUs, Top);
		Assert.Contains("OpenURL", Log(() => Do("OnYesButtonPress")));
		Assert.Equal(1, Pref("RateUs"));
		Assert.Equal(S.NoseSurgery, Top);
		// A counter of 1 would make the next report ask again, as the No test shows; with RateUs
		// saved as 1 it must not.
		GameManager.Instance.globalCounter = 1;
		Do("BackToLevelSelection");
		Assert.Equal(S.NoseSurgery, Top);
	}

	[Fact]
	public void RateUsNoResetsTheCounterSoOnlyTheSecondReportAfterAsksAgain()
	{
		Start(S.NoseSurgery);
		Do("BackToLevelSelection", "BackToLevelSelection", "OnNoButtonPress");
		Assert.Equal(0, GameManager.Instance.globalCounter);
		Assert.Equal(0, Pref("RateUs"));
		Do("BackToLevelSelection");
		Assert.Equal(S.NoseSurgery, Top);
		Do("BackToLevelSelection");
		Assert.Equal(S.RateUs, Top);
	}

	[Theory]
	[InlineData(S.NoseSurgery)]
	[InlineData(S.LipsSurgery)]
	[InlineData(S.HairTransplant)]
	public void BackKeyInASurgeryOpensOneQuitPopUpAndNoneOnceTheReportIsUp(S surgery)
	{
		Start(surgery);
		Do("key Escape", "key Escape");
		Assert.Equal(S.QuitPopUp, Top);
		// The stack holds only the surgery and one quit pop-up.
		Assert.Equal(2, MenuManager.Instance.navigationStack.Count);
		Do("OnNoButtonPress", "BackToLevelSelection", "wait 1");
		Assert.True(Active("report"));
		// With the report up, Escape opens nothing and time keeps running.
		Do("key Escape", "wait 1");
		Assert.Equal(surgery, Top);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FirstRunSavesGameManagersDefaultsAndPlaysTheBackgroundLoopAndOneShots()
	{
		Start();
		foreach (string key in new[] { "RateUs", "RemoveAds", "MiniGameTwoCounter", "levelTwo", "levelTwoSurgery", "levelThree", "levelThreeSurgery",
			"levelFour", "levelFourSurgery", "levelFive", "CharacterTwoVideo", "CharacterThreeVideo", "CharacterFourVideo" })
			Assert.True(PlayerPrefs.HasKey(key) && Pref(key) == 0, key);
		Assert.Equal(1, Pref("SelectedPatient"));
		// The defaults must already be on disk, in the temporary file TestSetup assigned to
		// PLAYERPREFS_FILE.
		Assert.Contains("SelectedPatient=1", System.IO.File.ReadAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")));
		AudioSource looper = SoundManager.Instance.Looper;
		Assert.True(looper.isPlaying);
		Assert.Equal("BGz1", looper.clip.name);
		// Clicks play button2 as a one-shot, and entering a surgery switches the loop from BGz1 to
		// BGz0.
		Assert.Contains("[Sound] button2", Log(() => Do("OnPlayButtonPress", "click characterButtonOne")));
		Assert.Equal("BGz0", looper.clip.name);
	}
}
