/*
 * Runs the patient-selection screen. A row of patient buttons slides left and right by tweening
 * one parent object between fixed offsets. Patients two to four unlock either through a completed
 * rewarded video or through a saved remove-ads flag. Unlock flags and the last selected patient
 * are kept in PlayerPrefs, and Start rebuilds the screen from them. A video button press stores
 * the pressed button, and the ad library's completion event later reads that button to decide
 * which patient to unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : BaseMenu {

	/// <summary>
	/// The object that slides. It needs at least two TweenPosition components: index 0 for forward
	/// moves and index 1 for backward moves.
	/// </summary>
	public GameObject character;
	//For different patient
	public Vector3[] foward;
	public GameObject buttonForward;

	public Vector3[] backward;
	public GameObject buttonback;

	//patients can be selected
	public GameObject characterButtonOne;
	public GameObject characterButtonTwo;
	public GameObject characterButtonThree;
	public GameObject characterButtonFour;

	//popup for getting reward to unlock next character and game
	public GameObject rewardedPopUp;
	/// <summary>
	/// The last video button pressed. Its name ("2", "3" or "4") decides which patient OnGiveReward
	/// and OnVideoYesButtonPress act on, so it must be set before the ad completes.
	/// </summary>
	public GameObject tempButton;

	//video UI
	public GameObject videoTwo;
	public GameObject videoThree;
	public GameObject videoFour;

	//for particles of reward
	public GameObject particleTwo;
	public GameObject particleThree;
	public GameObject particleFour;

	/// <summary>
	/// Carousel index into foward and backward. It is not clamped: it can drop to -1 or rise past
	/// 3, and the tweens are skipped while it is out of range.
	/// </summary>
	private int counter;

	//un-finished game step
	public GameObject treatPreviousPatientPopUp;
	public GameObject headingOne;
	public GameObject headingTwo;
	public GameObject buttonVideo;

	void OnEnable(){
		//Subscribe event for rewarded video
		ConsoliAds.onRewardedVideoAdCompletedEvent += OnGiveReward;
	}

	void OnDisable(){
		//Unsubscribe event for rewarded video
		ConsoliAds.onRewardedVideoAdCompletedEvent -= OnGiveReward;		
	}
		
	//Reward User
	void OnGiveReward(){
		// Called when a rewarded video completes. For the patient named by tempButton, it hides
		// the video badge, shows the reward particles, enables the patient's button and saves the
		// flag that Start reads on the next visit.
		if(tempButton.name == "2"){
			videoTwo.SetActive(false);
			particleTwo.SetActive(true);
			characterButtonTwo.GetComponent<SpriteButton>().enabled = true;
			PlayerPrefs.SetInt("CharacterTwoVideo",1);
			PlayerPrefs.Save();
			GA_Analytics.LogEvent("RewardedVideo ","CharacterTwo",2);
		}

		if(tempButton.name == "3"){
			
			videoThree.SetActive(false);
			particleThree.SetActive(true);
			characterButtonThree.GetComponent<SpriteButton>().enabled = true;
			PlayerPrefs.SetInt("CharacterThreeVideo",1);
			PlayerPrefs.Save();
			GA_Analytics.LogEvent("RewardedVideo ","CharacterThree",3);
		}

		if(tempButton.name == "4"){
			
			videoFour.SetActive(false);
			particleFour.SetActive(true);
			characterButtonFour.GetComponent<SpriteButton>().enabled = true;
			PlayerPrefs.SetInt("CharacterFourVideo",1);
			PlayerPrefs.Save();
			GA_Analytics.LogEvent("RewardedVideo ","CharacterFour",4);
		}
	}

	void Start () {

		Singleton<SoundManager>.Instance.PlayBackGround(1);

		GA_Analytics.LogScreen("CharacterSelection");

		// Both arrays hold the same offsets, so a forward move and a backward move to the same
		// index land on the same spot.
		foward = new Vector3[4];
		foward [0] = new Vector3 (0f, 0f, 0f);
		foward [1] = new Vector3 (-740f, 0f, 0f);
		foward [2] = new Vector3 (-1480f, 0f, 0f);
		foward [3] = new Vector3 (-2220f, 0f, 0f);

		backward = new Vector3[4];
		backward [0] = new Vector3 (0f, 0f, 0f);
		backward [1] = new Vector3 (-740f, 0f, 0f);
		backward [2] = new Vector3 (-1480f, 0f, 0f);
		backward [3] = new Vector3 (-2220f, 0f, 0f);


		// Each unlocked flag sets counter one below its own index and calls OnFrontButtonPress,
		// which adds one and tweens there. The checks run in order, so the last unlocked patient
		// decides the final position. Example: with two and three unlocked, counter goes 0→1 (x
		// -740), then 1→2 (x -1480).
		if(PlayerPrefs.GetInt("CharacterTwoVideo") == 1){
			videoTwo.SetActive(false);
			PlayerPrefs.SetInt("SelectedPatient",2);
			PlayerPrefs.Save();
			characterButtonTwo.GetComponent<SpriteButton>().enabled = true;
			counter = 0;
			OnFrontButtonPress();
		}

		if(PlayerPrefs.GetInt("CharacterThreeVideo") == 1){
			videoThree.SetActive(false);
			PlayerPrefs.SetInt("SelectedPatient",3);
			PlayerPrefs.Save();
			characterButtonThree.GetComponent<SpriteButton>().enabled = true;
			counter = 1;
			OnFrontButtonPress();
		}

		// Patient four's block leaves SelectedPatient unchanged.
		if(PlayerPrefs.GetInt("CharacterFourVideo") == 1){
			videoFour.SetActive(false);
			characterButtonFour.GetComponent<SpriteButton>().enabled = true;
			counter = 2;
			OnFrontButtonPress();
		}
	}

	void Update(){

		// Checked every frame. While the flag is 1, patients two to four are shown unlocked, but
		// no per-patient flag is saved and the row is not moved.
		if(PlayerPrefs.GetInt("RemoveAds") == 1) {
			videoTwo.SetActive(false);
			characterButtonTwo.GetComponent<SpriteButton>().enabled = true;
			videoThree.SetActive(false);
			characterButtonThree.GetComponent<SpriteButton>().enabled = true;
			videoFour.SetActive(false);
			characterButtonFour.GetComponent<SpriteButton>().enabled = true;
		}
	}

	/// <summary>
	/// Moves one index left with the second TweenPosition, starting from the current local position
	/// so an interrupted tween continues from where it stopped. From 1, counter becomes 0, the back
	/// arrow hides and the row returns to x 0. From 0, counter becomes -1 and nothing moves.
	/// </summary>
	public void OnBackButtonPress(){
		counter = counter - 1;
		Debug.Log ("counter : " + counter);

		if (counter > -1) {
			if (counter == 0) {
				buttonback.SetActive (false);
			} else {
				buttonback.SetActive (true);
				buttonForward.SetActive (true);
			}

			character.GetComponents<TweenPosition> () [1].from = character.transform.localPosition;
			character.GetComponents<TweenPosition> () [1].to = backward [counter];
			character.GetComponents<TweenPosition> () [1].ResetAndPlay ();
		}
	}

	/// <summary>
	/// Moves one index right with the first TweenPosition. Reaching 3 hides the forward arrow, and
	/// calls past 3 only raise counter.
	/// </summary>
	public void OnFrontButtonPress(){
		Debug.Log ("counter : " + counter);

		counter = counter + 1;

		if (counter < 4) {
			if (counter == 3) {
				buttonForward.SetActive (false);
			} else {
				buttonForward.SetActive (true);
				buttonback.SetActive (true);
			}

			Debug.Log ("counter Again: " + counter);

			character.GetComponents<TweenPosition> () [0].from = character.transform.localPosition;
			character.GetComponents<TweenPosition> () [0].to = foward [counter];
			character.GetComponents<TweenPosition> () [0].ResetAndPlay ();
		}
	}

	public void OnCharacterOnePress(){
		// CheckStatus goes 1, 2, 1, 2 across patients one to four. SelectedPatient is saved before
		// the surgery menu is pushed.
		Singleton<GameManager>.Instance.CheckStatus = 1;

		Debug.Log ("Character One Press ...");

		PlayerPrefs.SetInt("SelectedPatient",1);
		PlayerPrefs.Save();

		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.NoseSurgery);
	}

	public void OnCharacterTwoPress(){
		Singleton<GameManager>.Instance.CheckStatus = 2;

		Debug.Log ("Character Two Press ...");

		PlayerPrefs.SetInt("SelectedPatient",2);
		PlayerPrefs.Save();

		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.NoseSurgery);
	}

	public void OnCharacterThreePress(){
		Singleton<GameManager>.Instance.CheckStatus = 1;

		Debug.Log ("Character Three Press ...");

		PlayerPrefs.SetInt("SelectedPatient",3);
		PlayerPrefs.Save();

		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.NoseSurgery);
	}

	public void OnCharacterFourPress(){
		Singleton<GameManager>.Instance.CheckStatus = 2;

		Debug.Log ("Character Four Press ...");

		PlayerPrefs.SetInt("SelectedPatient",4);
		PlayerPrefs.Save();

		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.NoseSurgery);
	}

	public void LevelBack(){

		Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.button3);
		// Plays the button sound, then pops the menu stack back to the start scene.
		Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.StartScene);
	}

	//when video pop-up come play this method
	public void OnVideoButtonPress(GameObject button){

		tempButton = button;
		Debug.Log ("Character :" + tempButton.transform.name);

		// Only the patient right after the saved selection can be unlocked. With SelectedPatient 2
		// the target is "3", so only the button named "3" opens the reward popup. A missing key
		// reads as 0, which gives "1". Any other button shows the treat-previous-patient popup.
		string temp = (PlayerPrefs.GetInt("SelectedPatient")+1).ToString();
		Debug.Log (tempButton.name + "--" + temp);
		Debug.Log (tempButton.name.Equals (temp));

		if(tempButton.name.Equals(temp)){
			headingOne.SetActive(true);
			buttonVideo.SetActive(true);
			headingTwo.SetActive(false);
			rewardedPopUp.SetActive(true);
		} else {
			Debug.Log ("Somthing somthing ...");
			treatPreviousPatientPopUp.SetActive(true);
		}
		
	}

	//call when yes button press
	public void OnVideoYesButtonPress(){
		Debug.Log ("Yes Rewarded");

		// Placement 2 is used for both the availability check and the show call. On success the
		// popup closes and the badge hides at once, while the actual unlock waits for
		// OnGiveReward.
		if(ConsoliAds.Instance.IsRewardedVideoAvailable(2)){
			Debug.Log("Yes Available");
			rewardedPopUp.SetActive(false);
			ConsoliAds.Instance.ShowRewardedVideo(2);

			if(tempButton.transform.name == "2"){
				
				videoTwo.SetActive(false);
			}

			if(tempButton.transform.name == "3"){
				
				videoThree.SetActive(false);
			}

			if(tempButton.transform.name == "4"){
				
				videoFour.SetActive(false);
			}

		} else {
			Debug.Log("Not Available");
			// When no video is available, the popup stays open, switches to the second heading and
			// hides its video button.
			headingOne.SetActive(false);
			buttonVideo.SetActive(false);
			headingTwo.SetActive(true);
		}

	}

	//call when no button press
	public void OnVideoNoButtonPress(){
		rewardedPopUp.SetActive(false);
	}

	public void OnInfoOkayPress(){
		treatPreviousPatientPopUp.SetActive(false);
	}

}
