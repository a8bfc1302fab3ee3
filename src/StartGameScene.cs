/*
 * Runs the start menu screen. Start gives GameManager the upgrade button, hides that button when
 * the "RemoveAds" pref is 1, logs the screen, restarts background music and shows a banner when
 * the pref is 0. Each button handler plays a click sound, and Play and Back also show an
 * interstitial while the pref is 0 before pushing the next menu.
 */
using UnityEngine;
using UnityEngine.UI;
using ConsoliSDK;

public class StartGameScene : BaseMenu {
	public GameObject FullUpgrade;
	private void Start () {
		// GameManager hides this button when a restore succeeds.
		Singleton<GameManager>.Instance.FullUpgrade = FullUpgrade;
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			FullUpgrade.SetActive (false);
		}

		GA_Analytics.LogScreen("StartScreen");
		Singleton<SoundManager>.Instance.StopBgSound ();
		Singleton<SoundManager>.Instance.PlayBackGround (1);
		Singleton<GameManager>.Instance.isBack = true;

		// A pref value other than 0 or 1 neither hides the button nor shows the banner.
		if(PlayerPrefs.GetInt("RemoveAds") == 0){
			ConsoliAds.Instance.ShowBanner(0);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(Singleton<GameManager>.Instance.isBack)
			{
				// Clearing the flag first stops repeated Escape presses from pushing ExitPopUp
				// again; this file sets it back to true only in Start.
				Singleton<GameManager>.Instance.isBack = false;
				OnBackBtnPress();
			}
		}
	}

	public void OnPlayButtonPress ()
	{
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.button2);

		if(PlayerPrefs.GetInt("RemoveAds") == 0){
			ConsoliAds.Instance.ShowInterstitial(2);
		}
		Debug.Log("Button Play is pressed !!!");
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.CharacterSelection);
	}

	public void OnRestoreButtonPress(){
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.button2);
		IAPPlugin.RestorePurchases ();
		Debug.Log("Button Restore is pressed !!!");
	}

	public void OnFullUpgradePress(){
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.button2);
		IAPPlugin.BuyProduct("com.removeadds.footsurgery");
		Debug.Log("Button Upgrade is pressed !!!");
	}

	public override void OnBackBtnPress()
	{
		Singleton<SoundManager>.Instance.PlayOneShots (Singleton<SoundManager>.Instance.button2);
		if(PlayerPrefs.GetInt("RemoveAds") == 0){
			ConsoliAds.Instance.ShowInterstitial(1);
		}
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.ExitPopUp);
	}
}
