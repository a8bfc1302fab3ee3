/*
 * Runs a sorting mini-game that spawns pooled items in a fixed, scripted order and ends in a win
 * or a loss. RandomItemAppear takes the next value from five wave arrays in turn, spawns the
 * matching item and schedules itself again one second later. Once every wave is used up it shows
 * the win pop-up, and two seconds later it saves levelThreeSurgery and goes to level selection.
 * Update watches GameManager.lifeCounter, hides one life icon per miss, and at three misses stops
 * spawning and shows the failed pop-up. Start zeroes the shared GameManager counters before play.
 */
using UnityEngine;

public class MiniGameOne : BaseMenu
{
    public GameObject itemOne;
    public GameObject itemTwo;
    public GameObject itemThree;
    public GameObject itemFour;
    public GameObject randomItemAppear;//spawner position
    public GameObject boxOneFront;
    public GameObject boxOneBack;
    public GameObject boxTwoFront;
    public GameObject boxTwoBack;
    public GameObject boxThreeFront;
    public GameObject boxThreeBack;
    public GameObject boxFourFront;
    public GameObject boxFourBack;

    /// <summary>
    /// In RandomItemAppear, values 0 to 3 select itemOne to itemFour. Any other value in a wave
    /// would reach the default case, which spawns nothing and does not reschedule.
    /// </summary>
    private int[] firstWave = new int[10] {2,3,3,2,1,0,1,0,2,3}; //flow of items
    private int[] secondWave = new int[10] { 1, 0, 2, 3, 1, 0, 0, 1, 3, 2 };
    private int[] ThirdWave = new int[10] { 1, 1, 0, 0, 3, 3, 2, 2, 0, 1 };
    private int[] forthWave = new int[10] { 2, 2, 1, 3, 0, 3, 0, 2, 1, 3 };
    private int[] fifthWave = new int[4] { 1, 3, 2, 0 };
	private int rand;//control the spawn
    /// <summary>
    /// Read positions in the five waves. Each one stays at its array length once its wave is used
    /// up, which is what lets the next branch in RandomItemAppear take over.
    /// </summary>
    private int i,j,k,l,m;
    public GameObject lifeOne;
    public GameObject lifeTwo;
    public GameObject lifeThree;
    public GameObject despawnerCollider;
    public GameObject winPopUp;
    public GameObject failedPopUp;
    public GameObject despawner;

    void Start()
    {
        Singleton<SoundManager>.Instance.StopBgSound();
        Singleton<SoundManager>.Instance.PlayBackGround(0);

        // These counters live on GameManager and are shared with other code, so they are cleared
        // each time this scene starts.
        Singleton<GameManager>.Instance.counterOne = 0;
        Singleton<GameManager>.Instance.counterTwo = 0;
        Singleton<GameManager>.Instance.counterThree = 0;
        Singleton<GameManager>.Instance.counterFour = 0;
        Singleton<GameManager>.Instance.lifeCounter = 0;

        // Boxes one and two stay hidden until the fourth item of the first wave is chosen.
        boxOneFront.SetActive(false);
        boxOneBack.SetActive(false);
        boxTwoFront.SetActive(false);
        boxTwoBack.SetActive(false);
    }

    void Update()
    {
        // Checked every frame. The lifeCounter values 1, 2 and 3 each hide one more icon.
        if (Singleton<GameManager>.Instance.lifeCounter == 1)
        {
            lifeOne.SetActive(false);
        }

        if (Singleton<GameManager>.Instance.lifeCounter == 2)
        {
            lifeTwo.SetActive(false);
        }

        if (Singleton<GameManager>.Instance.lifeCounter == 3)
        {
            lifeThree.SetActive(false);
          
            CancelInvoke("RandomItemAppear");
            // Resetting lifeCounter to 0 makes this game-over block run only once, instead of on
            // every later frame.
            Singleton<GameManager>.Instance.lifeCounter = 0;
            Debug.Log("Game Over loser ...");
            despawner.SetActive(false);
            failedPopUp.SetActive(true);
            Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.levelFail);
        }
    }

    public void SpawnItem(GameObject itemOne)
    {        
        // The parameter itemOne hides the field of the same name, so the object that was passed in
        // is the one spawned.
        GameObject tempSpawn = SimplePool.Spawn(itemOne, itemOne.transform.localPosition, itemOne.transform.localRotation);
        tempSpawn.transform.parent = randomItemAppear.transform;
        // A pooled object may come back already used, so the code reparents it, places it at (0,
        // -1.37, 0) at 0.8 scale, and rewinds its first tween before replaying it.
        tempSpawn.transform.localPosition = new Vector3(0,-1.37f, 0);
        tempSpawn.transform.localScale = Vector3.one * 0.8f;
        tempSpawn.GetComponents<TweenPosition>()[0].ResetToBeginning();
        tempSpawn.GetComponent<BoxCollider2D>().enabled = true;
        tempSpawn.GetComponent<UIDragObject>().enabled = true;
        tempSpawn.GetComponents<TweenPosition>()[0].PlayForward();
    }

    public void RandomItemAppear()
    {
        CancelInvoke("RandomItemAppear");
        if (i < 10)
        {
            rand = firstWave[i];
            i++;
            // i has already been increased, so i == 4 means firstWave[3] was just chosen, and
            // boxes one and two appear together with that item.
            if (i == 4)
            {
                boxOneFront.SetActive(true);
                boxOneBack.SetActive(true);
                boxTwoFront.SetActive(true);
                boxTwoBack.SetActive(true);
            }
        }
        else if (i == 10 && j < 10)
        {
            rand = secondWave[j];
            j++;
        }
        else if (i == 10 && j ==10 & k < 10)
        {
            rand = ThirdWave[k];
            k++;
        }
        else if (i == 10 && j == 10 & k == 10 && l < 10)
        {
            rand = forthWave[l];
            l++;
        }
        else if (i == 10 && j == 10 & k == 10 && l == 10 && m < 4)
        {
            rand = fifthWave[m];
            m++;
        }
        else
        {
            // Reached after all 10+10+10+10+4 = 44 entries have been used; rand 4 leads the switch
            // to the win case.
            CancelInvoke("RandomItemAppear");
            rand = 4;
        }

        switch (rand)
        {
            case 0:
            SpawnItem(itemOne);
            Invoke("RandomItemAppear", 1.0f);//time slot in which this mehotd is called every 1 sec
                break;

            case 1:
                SpawnItem(itemTwo);
                Invoke("RandomItemAppear", 1.0f);
                break;

            case 2:
                SpawnItem(itemThree);
                Invoke("RandomItemAppear", 1.0f);
                break;

            case 3:
                SpawnItem(itemFour);
                Invoke("RandomItemAppear", 1.0f);
                break;

            case 4:
                CancelInvoke("RandomItemAppear");
                // Turns off the despawner collider as the game ends in a win.
                despawnerCollider.SetActive(false);
                Debug.Log("all item finish");
                Debug.Log("You win fella");
                winPopUp.SetActive(true);
                Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.levelComplete);
                Invoke("OnCongratulationPopAppear", 2.0f);
                break;

            default:
                break;
        }
    }

    public void OnTryAgainButtonClick()
    {
        // Try again pushes MiniGameOne again.
        Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MiniGameOne);
    }

    public void OnCongratulationPopAppear() 
    {
       Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelectionScene);
        // levelThreeSurgery is saved here. LevelSelectionScene.Start reads it to remove lock three
        // and schedule WalkingThree.
        PlayerPrefs.SetInt("levelThreeSurgery", 1);
        PlayerPrefs.Save();
    }
}
