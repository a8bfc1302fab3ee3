/*
 * Keeps game-wide state as a singleton: a set of numbered screen states, per-session counters and
 * flags, and persistent settings stored in PlayerPrefs. On Start it resets the session fields and
 * writes a default for every PlayerPrefs key not yet present, so later reads always find a value.
 * While the component is enabled, invoking GameStateChanged copies the top of the menu navigation
 * stack into Stack_Peek. The purchase and restore callbacks act on one product category, turning
 * off ads and setting the three character video flags. NavigationManager loads a scene by name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager : Singleton<GameManager>
{
	#region Game State Management

	/// <summary>
	/// Values are explicit because OnGameStateChanged casts numbers from the navigation stack to
	/// this enum. Renumbering a member, or inserting one in the middle, would change which state
	/// each stored number maps to.
	/// </summary>
	public enum GameState
	{
		MainMenuScene = 0,
		SelectionScene = 1,
		GamePlayScene = 2,
		ExitPanel = 3,
		DummyScene = 4,
		StoryOne = 5,
		StoryTwo = 6,
		StoryThree = 7,
		LevelSelectionScene = 8,
		MiniGameOne = 9,
		MiniGameTwo = 10,
		NoseSurgery = 11,
		NoseSurgeryZoom = 12,
		ScarSurgeryScene = 13,
		LipsSurgery = 14,
		HairTransplant = 15,
		HairSampling = 16,
		StartScene = 17,
		QuitPopUp = 18,
		ExitPopUp = 19,
		RateUs = 20,
		CharacterSelection = 21,
	}

	public NavigationManager navigationManager = new NavigationManager();

	[Header("Core Tweakers"), Space(5)]
	public GameState initialState;
	[Space(5)]
	public GameState Stack_Peek;
	public Action GameStateChanged;

	void OnEnable() 
	{
		// Subscribing here and unsubscribing in OnDisable keeps exactly one handler attached per
		// enable cycle. This means re-enabling does not run OnGameStateChanged twice, and a
		// disabled manager is not called.
		GameStateChanged += OnGameStateChanged;
	}

	void OnDisable()
	{
		GameStateChanged -= OnGameStateChanged;
	}
	
	public void OnGameStateChanged()
	{
		// Peek reads the top without popping it. The cast assumes the stack holds GameState
		// numbers; for example, a stored 2 becomes GamePlayScene.
		Stack_Peek = (GameState)(MenuManager.Instance.navigationStack.Peek());
	}

	#endregion

	public bool isBack = true;

	[Header("Temp Attribs"), Space(10), Space(5)]
	public int GamePlayCount;
	public bool Call_Rate_Us;
	public int counterOne;
	public int counterTwo;
	public int counterThree;
	public int counterFour;
	public int lifeCounter;
	public int peopleCounter;
	public int lifeCounterTwo;
	public bool isClipperOne;
	public bool isClipperTwo;
	public bool isBackFromNoseSurgeryZoom;
	public bool isPlasticOne;
	public bool isPlasticTwo;
	public bool isInjectionOne;
	public bool isInJectionTwo;
	public bool isInJectionThree;
	public int globalCounter;
	public int countcuts;
	public bool CheckXray;
	public int CheckStatus;
	public GameObject FullUpgrade;

	void Start()
	{
		// Session values restart on every launch. Of the counters, only lifeCounterTwo starts at 3
		// instead of 0.
		isClipperOne = false;
		isClipperTwo = false;
		counterOne = 0;
		counterTwo = 0;
		counterThree = 0;
		counterFour = 0;
		lifeCounter = 0;
		lifeCounterTwo = 3;
		peopleCounter = 0;
		countcuts = 0;
		CheckXray = false;
		CheckStatus = 0;
		isBackFromNoseSurgeryZoom = false;
		isPlasticOne = false;
		isPlasticTwo = false;
		isInjectionOne = false;
		isInJectionTwo = false;
		isInJectionThree = false;
		// Each key is written only when it is missing, so saved progress and purchases survive
		// restarts. A first launch gets defaults of 0, except SelectedPatient, which gets 1.
		if(!PlayerPrefs.HasKey("RateUs"))
		{
			PlayerPrefs.SetInt("RateUs",0);
		}

		if(!PlayerPrefs.HasKey("RemoveAds"))
		{
			PlayerPrefs.SetInt("RemoveAds",0);
		}

		if(!PlayerPrefs.HasKey("MiniGameTwoCounter"))
		{
			PlayerPrefs.SetInt("MiniGameTwoCounter",0);
		}
	

		if(!PlayerPrefs.HasKey("levelTwo"))
		{
			PlayerPrefs.SetInt("levelTwo",0);
		}

		if(!PlayerPrefs.HasKey("levelTwoSurgery"))
		{
			PlayerPrefs.SetInt("levelTwoSurgery",0);
		}

		if(!PlayerPrefs.HasKey("levelThree"))
		{
			PlayerPrefs.SetInt("levelThree",0);
		}

		if(!PlayerPrefs.HasKey("levelThreeSurgery"))
		{
			PlayerPrefs.SetInt("levelThreeSurgery",0);
		}
		


		if(!PlayerPrefs.HasKey("levelFour"))
		{
			PlayerPrefs.SetInt("levelFour",0);
		}

		if(!PlayerPrefs.HasKey("levelFourSurgery"))
		{
			PlayerPrefs.SetInt("levelFourSurgery",0);
		}



		if(!PlayerPrefs.HasKey("levelFive"))
		{
			PlayerPrefs.SetInt("levelFive",0);
		}
	

		if(!PlayerPrefs.HasKey("SelectedPatient"))
		{
			PlayerPrefs.SetInt("SelectedPatient",1);
		}

		if(!PlayerPrefs.HasKey("CharacterTwoVideo"))
		{
			PlayerPrefs.SetInt("CharacterTwoVideo",0);
		}

		if(!PlayerPrefs.HasKey("CharacterThreeVideo"))
		{
			PlayerPrefs.SetInt("CharacterThreeVideo",0);
		}

		if(!PlayerPrefs.HasKey("CharacterFourVideo"))
		{
			PlayerPrefs.SetInt("CharacterFourVideo",0);
		}
		// Writes the defaults to disk so they persist even if the app closes before another save.
		PlayerPrefs.Save();


	}

	#region Add Validations

	public void PurchaseSuccessfullEvent(String categoryName, String skuId, float value) {
		Debug.Log ("*** Unity *** "+this.name+"  *** PurchaseSuccessfullEvent  { SkuId: "+skuId+" } : { CategoryName: "+categoryName+" } : { Value: "+value+" }");		
		// Only the ad-removal category is handled; any other category is logged and ignored. For
		// that category it stores RemoveAds=1, hides banner, native and all other ads through the
		// ads SDK, and sets the three character video flags to 1.
		switch (categoryName) 
		{
		case ("com.removeadds.footsurgery"):
		{
				PlayerPrefs.SetInt("RemoveAds",1);
				ConsoliAds.Instance.hideAllAds();
				ConsoliAds.Instance.HideNativeAd();
				ConsoliAds.Instance.HideBanner();
				PlayerPrefs.SetInt("CharacterTwoVideo",1);
				PlayerPrefs.SetInt("CharacterThreeVideo",1);
				PlayerPrefs.SetInt("CharacterFourVideo",1);
				break;
		}

		default: break;
		}
	} 

	public void RestorePurchaseSuccessfullEvent(String categoryName, String skuId, float value) {
		Debug.Log ("*** Unity *** "+this.name+"  *** RestorePurchaseSuccessfullEvent  { SkuId: "+skuId+" } : { CategoryName: "+categoryName+" } : { Value: "+value+" }");
		// Has the same effect as a purchase, plus hiding the FullUpgrade object (which must be
		// assigned in the inspector) and an explicit PlayerPrefs save.
		switch (categoryName) 
		{
		case ("com.removeadds.footsurgery"):
		{
				PlayerPrefs.SetInt("RemoveAds",1);
				ConsoliAds.Instance.hideAllAds();

				ConsoliAds.Instance.HideNativeAd();
				ConsoliAds.Instance.HideBanner();

				PlayerPrefs.SetInt("CharacterTwoVideo",1);
				PlayerPrefs.SetInt("CharacterThreeVideo",1);
				PlayerPrefs.SetInt("CharacterFourVideo",1);
				FullUpgrade.SetActive(false);
				PlayerPrefs.Save();
				break;
		}

		default: break;
		}
	}

	#endregion
}

/// <summary>
/// Loads the named scene, replacing the current one.
/// </summary>
public class NavigationManager
{
	public Dictionary<string , Stack> navigationStacks = new Dictionary<string, Stack>();

	public void SwitchSceneAndState(string sceneName, GameManager.GameState g)
	{
		Application.LoadLevel (sceneName);
	}
}
