/*
 * Runs the menu and in-game UI of a bike game: it restores level progress and settings from
 * PlayerPrefs, switches panels as buttons call its public handlers, loads level scenes behind a
 * loading bar, and counts up the score and stars when a level ends. Progress is kept in the
 * PlayerPrefs keys "Level1" to "Level30", each holding that level's star count; Awake reads them
 * to find the reached level and ScoreCounting writes them back. The static instance, isGameStart,
 * currentLevel and currentLevelName are public statics, so other scripts can read them.
 * currentLevelName must be set by OnLevelSelect or OnNextLevel before LoadLevel or FadeInOut runs.
 * Ads rotate through three providers in showAd, with at most one call accepted in any five-second
 * window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using ChartboostSDK;
public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Set false whenever a level is not running or a bike is being replaced, and true once
	/// LoadLevel, FadeInOut or WaitToRegenerateBike finishes.
	/// </summary>
	public static bool isGameStart;
	public UIScrollView levelScrollView;
	public UIPanel homePanel;
	public UIPanel levelPanel;
	public UIPanel mainPanel;
	public UIPanel loadingpanel;
	public UIPanel inGamePlayPanel;
	public UIPanel pausePanel;
	public UIPanel levelCompletePanel;
	public GameObject levelCompletePanelButtons;
	public UIPanel gameOverPanel;
	public UIPanel fadepanel;
	public UIPanel bikeSelectionPanel;
	public UIPanel instructionPanel;
	public GameObject setting;
	public GameObject home;
	public UISprite checkmarkON;
	public UISprite checkmarkOFF;
	/// <summary>
	/// Indexed by level number minus one, so 30 entries are expected; each needs a LevelEditor
	/// whose stars array has at least three items.
	/// </summary>
	public GameObject[] Levels;
	/// <summary>
	/// minScore and coinsPerLevel are also indexed by currentLevel - 1, so each needs an entry for
	/// every playable level.
	/// </summary>
	public int[] minScore;
	public int[] coinsPerLevel;
	/// <summary>
	/// All bikes slide together by 1000 units per arrow press; bikeCounter marks the centered one
	/// and stays in 0..Count-1 only because Update hides the arrow at each end.
	/// </summary>
	public List<Transform> Bikes;
	public UILabel flipLabel;
	public UILabel levelDisplay;
	public UILabel collectedCoins;
	public UILabel scoreDisplay;
	public Transform coinImage;
	public GameObject levelScreen1;
	public GameObject levelScreen2;
	public GameObject levelScreen3;
	public UISlider loadingSlider;
	public Transform leftArrow;
	public Transform rightArrow;
	public Transform bikeLeftArrow;
	public Transform bikeRightArrow;
	public Transform play;
	public Transform settings;
	public Transform upgrades;
	public GameObject NextlevelButton;

	TweenPosition homePanelPosition;
	TweenPosition levelPanelPosition;
	TweenPosition playPosition;
	TweenPosition settingsPosition;
	TweenPosition upgradesPosition;

	/// <summary>
	/// One past the highest level with stars; passed to DataManager and replaced with its result
	/// after each completed level.
	/// </summary>
	int reachedLevelNumber;

	public static string currentLevelName;
	public static int currentLevel;
	DataStore ds;
	string data;

	/// <summary>
	/// Keeps one Escape press from both pausing and resuming: Update clears it when pausing, and
	/// FalseBooleanValue sets it again after a wait.
	/// </summary>
	bool canContinue;
	/// <summary>
	/// True while no bike slide is running; the bike arrow handlers ignore presses while it is
	/// false.
	/// </summary>
	public static bool isLeftOrRight;
	public static UIManager instance = null;

	public int bikeCounter;

	public bool isRepositionedBike;
	public Vector3 newBikePos;

	public UISlider Temp;

	private static int launchcaunt;

	void OnApplicationPause(bool pauseStatus)
	{
	}
	
	void Awake()
	{
		Application.targetFrameRate = 60;

		// Scans down from level 30 for the highest level with a nonzero star count. With stars
		// saved on levels 1 to 4, LevelCompleted and reachedLevelNumber become 5. GetInt returns 0
		// for missing keys, so a fresh install finds nothing.
		for (int i = 30; i>0 ; i--)
		{
			if (PlayerPrefs.GetInt("Level" + i) != 0)
			{
				PlayerPrefs.SetInt("LevelCompleted", i+1);
				reachedLevelNumber = i + 1;
				break;
			}
		}
		instance = this;
		if (PlayerPrefs.HasKey("LevelCompleted"))
		{
			print("a");
			
		}

		else
		{
			reachedLevelNumber = 1;
		}

		// DataManager receives the reached level here, before any menu handler runs.
		DataManager.OnStart(reachedLevelNumber);
		isGameStart = false;
	}
	
	// Use this for initialization
	void Start()
	{
		// The stored value for LevelN is its star count, so button N-1 turns on that many of its
		// star objects.
		for (int i = 0; i < 30; i++)
		{
			for (int j = 0; j < PlayerPrefs.GetInt("Level" + (i+1)); j++)
			{
				Levels[i].GetComponent<LevelEditor>().stars[j].SetActive(true);
			}
		}
		// The "ad" key marks the first launch; all defaults are written only then, including zero
		// stars for every level and provider index 0.
		if (!PlayerPrefs.HasKey("ad"))
		{
			PlayerPrefs.SetFloat("Temp", 0.4f);
			PlayerPrefs.SetInt("control", 0);
			PlayerPrefs.SetInt("ad", 0);
			PlayerPrefs.SetInt("Level1", 0);
			PlayerPrefs.SetInt("Level2", 0);
			PlayerPrefs.SetInt("Level3", 0);
			PlayerPrefs.SetInt("Level4", 0);
			PlayerPrefs.SetInt("Level5", 0);
			PlayerPrefs.SetInt("Level6", 0);
			PlayerPrefs.SetInt("Level7", 0);
			PlayerPrefs.SetInt("Level8", 0);
			PlayerPrefs.SetInt("Level9", 0);
			PlayerPrefs.SetInt("Level10", 0);
			PlayerPrefs.SetInt("Level11", 0);
			PlayerPrefs.SetInt("Level12", 0);
			PlayerPrefs.SetInt("Level13", 0);
			PlayerPrefs.SetInt("Level14", 0);
			PlayerPrefs.SetInt("Level15", 0);
			PlayerPrefs.SetInt("Level16", 0);
			PlayerPrefs.SetInt("Level17", 0);
			PlayerPrefs.SetInt("Level18", 0);
			PlayerPrefs.SetInt("Level19", 0);
			PlayerPrefs.SetInt("Level20", 0);
			PlayerPrefs.SetInt("Level21", 0);
			PlayerPrefs.SetInt("Level22", 0);
			PlayerPrefs.SetInt("Level23", 0);
			PlayerPrefs.SetInt("Level24", 0);
			PlayerPrefs.SetInt("Level25", 0);
			PlayerPrefs.SetInt("Level26", 0);
			PlayerPrefs.SetInt("Level27", 0);
			PlayerPrefs.SetInt("Level28", 0);
			PlayerPrefs.SetInt("Level29", 0);
			PlayerPrefs.SetInt("Level30", 0);
			
		}
		// control 0 means on-screen buttons, so the four tlacitkaa objects are shown; 1 hides
		// them. toggly is set to start matching the stored choice.
		if (PlayerPrefs.GetInt("control") == 0)
		{
			toggly[0].startsActive = true;
			toggly[1].startsActive = false;
			tlacitkaa[0].SetActive(true);
			tlacitkaa[1].SetActive(true);
			tlacitkaa[2].SetActive(true);
			tlacitkaa[3].SetActive(true);
		}
		else
		{
			toggly[0].startsActive = false;
			toggly[1].startsActive = true;
			tlacitkaa[0].SetActive(false);
			tlacitkaa[1].SetActive(false);
			tlacitkaa[2].SetActive(false);
			tlacitkaa[3].SetActive(false);
		}

		// Below 0.05 the slider shows 0.06, but the raised value is not written back here.
		Temp.value = PlayerPrefs.GetFloat("Temp");
		if (Temp.value < 0.05f)
		{
			Temp.value = 0.06f;
		}
		// These tween handles are used by OnBack, OnPlay and the Escape check in Update, so those
		// need Start to have run first.
		homePanelPosition = homePanel.GetComponent<TweenPosition>();
		levelPanelPosition = levelPanel.GetComponent<TweenPosition>();
		
		playPosition = play.GetComponent<TweenPosition>();
		settingsPosition = settings.GetComponent<TweenPosition>();
		upgradesPosition = upgrades.GetComponent<TweenPosition>();
		
		// The level list opens on its first page, which has no page to its left.
		leftArrow.gameObject.SetActive(false);
		if (!PlayerPrefs.HasKey("SOUND"))
		{
			PlayerPrefs.SetString("SOUND", "ON");
		}

		isLeftOrRight = true;
	}

	public void gyro()
	{
		// The value is stored before the floor is applied, so a value under 0.05 is saved as is;
		// Start raises it again on the next launch.
		PlayerPrefs.SetFloat("Temp", Temp.value);
		if (Temp.value < 0.05f)
		{
			Temp.value = 0.06f;
		}
	}

	// Update is called once per frame
	void Update()
	{
		// These checks run in order and a later one can see state set by an earlier one: pausing
		// activates pausePanel, but canContinue was just cleared, so the same press does not
		// resume.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The home screen shows while settings are closed and the home panel rests where OnBack
			// returns it.
			bool onHome = home.activeSelf && homePanel.transform.localPosition == homePanelPosition.from;
			if (inGamePlayPanel.gameObject.activeSelf)
			{
				OnPause();
				canContinue = false;
				StartCoroutine("FalseBooleanValue");
			}
			if (levelPanel.alpha == 1)
			{
				OnBack();
			}
			if (pausePanel.gameObject.activeSelf)
			{
				if (canContinue)
				{
					OnContinue();
					canContinue = false;
				}
			}
			if (setting.gameObject.activeSelf)
			{
				OnSettingBack();
			}
			// Quits only from the home screen of the scene at build index 0.
			if (Application.loadedLevel < 1 && onHome)
			{
				Application.Quit();
			}
		}

		scoreDisplay.text = BikeController.score.ToString();
		
		// Arrows follow the SpringPanel target in 1000-unit pages: at 0 only the right arrow
		// shows, at -1000 both show, and at -2000 (below -1900) only the left one does.
		if (SpringPanel.instance.target.x > -1)
		{
			leftArrow.gameObject.SetActive(false);
			rightArrow.gameObject.SetActive(true);
		}
		else if (SpringPanel.instance.target.x < -1900)
		{
			leftArrow.gameObject.SetActive(true);
			rightArrow.gameObject.SetActive(false);
		}
		else
		{
			leftArrow.gameObject.SetActive(true);
			rightArrow.gameObject.SetActive(true);
		}

		if (bikeCounter == Bikes.Count - 1)
		{
			bikeRightArrow.gameObject.SetActive(false);
		}
		else
		{
			bikeRightArrow.gameObject.SetActive(true);
		}
		if (bikeCounter == 0)
		{
			bikeLeftArrow.gameObject.SetActive(false);
		}
		else
		{
			bikeLeftArrow.gameObject.SetActive(true);
		}
	}
	public void OnupGrade()
	{
		homePanel.gameObject.SetActive(false);
		bikeSelectionPanel.gameObject.SetActive(true);
	}
	IEnumerator FalseBooleanValue()
	{
		// OnPause has just set timeScale to 0.000001 and WaitForSeconds counts scaled time, so
		// this wait lasts about one real second.
		yield return new WaitForSeconds(0.000001F);
		canContinue = true;
	}

	public void OnLevelSelect()
	{
		// Acts only when the pressed button's second child is inactive. The button name is also
		// the scene name, and Substring(5) drops its first five characters, so "Level12" gives
		// level 12.
		if (!UIButton.current.transform.GetChild(1).gameObject.activeSelf)
		{
			currentLevelName = UIButton.current.name;
			currentLevel = int.Parse(currentLevelName.Substring(5));

			loadingpanel.gameObject.SetActive(true);
			StartCoroutine("LoadLevel");
			// Alpha 0 hides the menus during loading; LoadLevel sets both back to 1.
			levelPanel.alpha = 0;
			homePanel.alpha = 0;
		}
	}
	IEnumerator LoadLevel()
	{
		levelDisplay.text = "Level " + currentLevel;
		Application.LoadLevelAsync(currentLevelName);
		// The bar is not tied to load progress: each frame it gains deltaTime times a random 0 to
		// 0.5, so filling from 0 takes at least two seconds.
		while (loadingSlider.value != 1)
		{
			loadingSlider.value += Time.deltaTime * Random.Range(0f, .5f);
			yield return 0;
		}

		yield return new WaitForSeconds(.5f);

		levelPanel.gameObject.SetActive(false);
		homePanel.gameObject.SetActive(false);
		loadingpanel.gameObject.SetActive(false);
		mainPanel.gameObject.SetActive(false);
		
		// Score and coins are cleared before play so the coin label and ScoreCounting start from
		// zero.
		BikeController.coinsCollected = 0;
		BikeController.score = 0;
		levelPanel.alpha = 1;
		homePanel.alpha = 1;
		inGamePlayPanel.gameObject.SetActive(true);
		isGameStart = true;
		SoundManger.instance.EngineSound(); 
		BikeController.score = 0;
		BikeController.coinsCollected = 0;
		// Shows "0/N", where N is the coin total stored for this level.
		collectedCoins.text = "" + 0 + "/" + coinsPerLevel[currentLevel - 1];
		if (Application.internetReachability != NetworkReachability.NotReachable && Application.platform != RuntimePlatform.OSXEditor)
		{
			// Re-arms LevelCompleteCheck only when online and not in the macOS editor.
			LevelCompleteCheck = false;
		}
		showAd();
	}
	public void OnHelp()
	{
		homePanel.gameObject.SetActive(false);
		instructionPanel.gameObject.SetActive(true);
		instructionPanel.transform.GetChild(1).gameObject.SetActive(true);
	}

	public void OnHelpback()
	{
		print("HELPBACK"); 
		instructionPanel.transform.GetChild(1).gameObject.SetActive(false);
		homePanel.gameObject.SetActive(true);
		instructionPanel.gameObject.SetActive(false);
	}
    /// <summary>
    /// Picks which store search OnMoreGames opens.
    /// </summary>
    public bool amazon = false;
    public void OnMoreGames()
    {
        if (amazon == false)
        {
            Application.OpenURL("market://search?q=pub:ExamplePublisher");
        }
        if (amazon == true)
        {
            Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=ExamplePublisher&node=2350149011");
        }
    }

	public void facebook()
	{
		Application.OpenURL("https://www.facebook.com/examplepublisher");
	}
	public void google()
	{
		Application.OpenURL("https://plus.google.com/u/0/communities/COMMUNITY_ID");
	}

	public void youtube()
	{
		Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID");
	}

    public void OnReview()
    {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.motogame");
    }

	public void OnNextLevel()
	{
		// ResetStars must run while the level-complete panel is still active, since it does
		// nothing otherwise; the alpha is set to 0 afterwards.
		levelCompletePanelButtons.SetActive(false);
		BikeController.score = 0;
		BikeController.coinsCollected = 0;
		ResetStars();
		// LoadLevel waits for the bar to reach 1, so it has to start from 0 again.
		loadingSlider.value = 0;
		mainPanel.gameObject.SetActive(true);
		loadingpanel.gameObject.SetActive(true);
		levelCompletePanel.alpha = 0;
		// Derives the next level from the current name: "Level7" gives 8 and the name "Level8".
		currentLevel = int.Parse(currentLevelName.Substring(5));
		currentLevel++;
		currentLevelName = "Level" + currentLevel;
		Debug.Log("OnNext");
		StartCoroutine("LoadLevel");
	}
	/// <summary>
	/// Reverses OnPlay: both panels tween back, then the three menu buttons return staggered at
	/// 0.8, 1 and 1.2 seconds.
	/// </summary>
	public void OnBack()
	{
		homePanelPosition.PlayReverse();
		levelPanelPosition.PlayReverse();
		
		playPosition.delay = .8f;
		settingsPosition.delay = 1f;
		upgradesPosition.delay = 1.2f;
		
		playPosition.Play();
		settingsPosition.Play();
		upgradesPosition.Play();
	}

	/// <summary>
	/// isGameStart stays false while GameManager builds a new bike and is set true by
	/// WaitToRegenerateBike after 0.7 seconds of game time.
	/// </summary>
	public void OnRepos()
	{
		showAd();
		isGameStart = false;
		BikeController.instance.characterRagdoll.SetActive(false);

		gameOverPanel.gameObject.SetActive(false);
		inGamePlayPanel.gameObject.SetActive(true);
		GameManager.instance.GenrateNewBike();
		SoundManger.instance.EngineSound();
		StartCoroutine(WaitToRegenerateBike());
	}

	IEnumerator WaitToRegenerateBike()
	{
		float i = 0;
		while (i < .7f)
		{
			i += Time.deltaTime;
			yield return 0;
		}
		isGameStart = true;
	}

	/// <summary>
	/// Reloads the scene at build index 0, dropping all in-scene state.
	/// </summary>
	public void OnReset()
	{
		Application.LoadLevel(0);
	}
	public void OnSettingBack()
	{
		home.gameObject.SetActive(true);
		setting.gameObject.SetActive(false);
	}
	public void OnSetting()
	{
		home.gameObject.SetActive(false);
		setting.gameObject.SetActive(true);
	}
	/// <summary>
	/// The three menu buttons all leave after 0.8 seconds while both panels tween toward the level
	/// list.
	/// </summary>
	public void OnPlay()
	{
		levelPanel.gameObject.SetActive(true);
		
		playPosition.delay = .8f;
		settingsPosition.delay = .8f;
		upgradesPosition.delay = .8f;
		
		playPosition.PlayReverse();
		settingsPosition.PlayReverse();
		upgradesPosition.PlayReverse();
		
		homePanelPosition.Play();
		levelPanelPosition.Play();
	}

	/// <summary>
	/// Crossfades at 0.5 alpha per second, so a home panel starting at alpha 1 fades out in two
	/// seconds.
	/// </summary>
	IEnumerator ScreenChange()
	{
		while (homePanel.alpha > 0)
		{
			homePanel.alpha -= Time.deltaTime * .5f;
			levelPanel.alpha += Time.deltaTime * .5f;
			yield return 0;
		}
	}
	public void OnLeftArrow()
	{
		rightArrow.gameObject.SetActive(true);
		// Enabling the SpringPanel makes the scroll view move toward the changed target; each
		// press shifts it one 1000-unit page.
		levelScrollView.GetComponent<SpringPanel>().enabled = true;
		SpringPanel.instance.target.x += 1000;
		if (SpringPanel.instance.target.x > -1)
		{
			leftArrow.gameObject.SetActive(false);
		}
	}

	public void OnRightArrow()
	{
		leftArrow.gameObject.SetActive(true);
		levelScrollView.GetComponent<SpringPanel>().enabled = true;
		SpringPanel.instance.target.x -= 1000;
		if (SpringPanel.instance.target.x < -1900)
		{
			rightArrow.gameObject.SetActive(false);
		}
	}
	public void OnPause()
	{
		// Random.Range with ints excludes the upper bound, so an ad is tried on about half of
		// pauses.
		if (Random.Range(0, 2) == 1)
		{
			showAd();
		}
		Time.timeScale = .000001f;
		pausePanel.gameObject.SetActive(true);
		inGamePlayPanel.gameObject.SetActive(false);
		// The Applovin_example component on reklamy[0] is told the game is paused, and OnContinue
		// clears the flag.
		reklamy[0].GetComponent<Applovin_example>().pause = true;
	}
	public void OnContinue()
	{
		Time.timeScale = 1;
		pausePanel.gameObject.SetActive(false);
		inGamePlayPanel.gameObject.SetActive(true);
		reklamy[0].GetComponent<Applovin_example>().pause = false;

	}
	/// <summary>
	/// Replays currentLevelName through FadeInOut; timeScale is restored because replay can be
	/// chosen from the pause panel.
	/// </summary>
	public void OnReplay()
	{
		levelCompletePanelButtons.SetActive(false);
		BikeController.score = 0;
		BikeController.coinsCollected = 0;
		ResetStars();
		gameOverPanel.gameObject.SetActive(false);
		pausePanel.gameObject.SetActive(false);
		loadingSlider.value = 0;
		Time.timeScale = 1;
		fadepanel.gameObject.SetActive(true);

		StartCoroutine(FadeInOut());


	}
	/// <summary>
	/// Fades to opaque at one alpha unit per second, loads the scene, waits for the load, fades
	/// back, then sets up panels as LoadLevel does.
	/// </summary>
	IEnumerator FadeInOut()
	{
		while (fadepanel.alpha != 1)
		{
			fadepanel.alpha += Time.deltaTime;
			yield return 0;
		}
		AsyncOperation async = Application.LoadLevelAsync(currentLevelName);
		yield return async;
		while (fadepanel.alpha != 0)
		{
			fadepanel.alpha -= Time.deltaTime;
			yield return 0; 
		}
		yield return new WaitForSeconds(.5f);
		
		levelPanel.gameObject.SetActive(false);
		homePanel.gameObject.SetActive(false);
		loadingpanel.gameObject.SetActive(false);
		mainPanel.gameObject.SetActive(false);
		
		levelPanel.alpha = 1;
		homePanel.alpha = 1;
		inGamePlayPanel.gameObject.SetActive(true);
		isGameStart = true;
		SoundManger.instance.EngineSound();

		if (Application.internetReachability != NetworkReachability.NotReachable && Application.platform != RuntimePlatform.OSXEditor)
		{
			// When online and not in the macOS editor, an interstitial and a rewarded video are
			// cached and LevelCompleteCheck is re-armed.
			Chartboost.cacheInterstitial(CBLocation.Default);
			Chartboost.cacheRewardedVideo(CBLocation.GameOver);
			LevelCompleteCheck = false;
		}
	}
	
	public void OnMenu()
	{
		levelCompletePanelButtons.SetActive(false);
		// timeScale is restored because the menu can be reached while paused.
		Time.timeScale = 1;
		ResetStars();
		
		Application.LoadLevel("StartScene");
	}
	
	/// <summary>
	/// Set true by the first OnGameComplete while online and cleared again by LoadLevel or
	/// FadeInOut.
	/// </summary>
	bool LevelCompleteCheck;
	/// <summary>
	/// Counts completed levels and is reset to 0 on the fifth, but only inside the online branch.
	/// </summary>
	int count = 0;
	public void OnGameComplete()
	{
		count++;
		if (Application.internetReachability != NetworkReachability.NotReachable && Application.platform != RuntimePlatform.OSXEditor && !LevelCompleteCheck)
		{
			LevelCompleteCheck = true;
			if (count == 5)
			{
				count = 0;
			}
		}
		
		isGameStart = false;
		
		inGamePlayPanel.gameObject.SetActive(false);
		// Level 30 is the last, so it has no next level to offer.
		if (currentLevel == 30)
		{
			NextlevelButton.SetActive(false);
		}
		levelCompletePanel.alpha = 1;
		StartCoroutine("ScoreCounting");
	}
	/// <summary>
	/// Star graphics shrink to zero scale so their TweenScale grows them from nothing next time;
	/// nothing happens while the panel is inactive.
	/// </summary>
	void ResetStars()
	{
		if (levelCompletePanel.gameObject.activeSelf)
		{
			for (int i = 0; i < 3; i++)
			{
				LevelComplete.instance.stars[i].transform.GetChild(0).localScale = Vector3.zero;
			}
			levelCompletePanel.alpha = 0;
		}
	}
	IEnumerator ScoreCounting()
	{
		int stars = 0;
		int counter = 0;
		do
		{
			// Counts up 20 per frame and ends on the exact score. A score of 1250 takes 63 frames,
			// with the last step clamped from 1260. A score of 0 takes one frame.
			counter += 20;
			if (counter > BikeController.score)
			{
				counter = BikeController.score;
			}
			// Thresholds are strict: passing minScore gives 1 star, +500 gives 2 and +1000 gives
			// 3. With minScore 2000, a score of 2600 earns 2 stars.
			// Each star shows, and StarSound plays, once: on the frame the counter passes its
			// threshold.
			if (counter > minScore[currentLevel - 1] && stars < 1)
			{
				
				LevelComplete.instance.stars[0].transform.GetChild(0).gameObject.SetActive(true);
				LevelComplete.instance.stars[0].transform.GetChild(0).GetComponent<TweenScale>().Play();
				SoundManger.instance.StarSound();
				stars = 1;
			}
			if (counter > minScore[currentLevel - 1] + 500 && stars < 2)
			{
				LevelComplete.instance.stars[1].transform.GetChild(0).gameObject.SetActive(true);
				LevelComplete.instance.stars[1].transform.GetChild(0).GetComponent<TweenScale>().Play();
				stars = 2;
				SoundManger.instance.StarSound();
			}
			if (counter > minScore[currentLevel - 1] + 1000 && stars < 3)
			{
				LevelComplete.instance.stars[2].transform.GetChild(0).gameObject.SetActive(true);
				LevelComplete.instance.stars[2].transform.GetChild(0).GetComponent<TweenScale>().Play();
				SoundManger.instance.StarSound();
				stars = 3;
			}
			LevelComplete.instance.score.text = counter.ToString();
			// The panel buttons appear on the frame the count reaches the final score.
			if (counter == BikeController.score)
			{
				levelCompletePanelButtons.SetActive(true);
			}
			yield return 0;
		} while (counter != BikeController.score);
		// stars holds the final count of 0 to 3 and goes to DataManager, which returns the new
		// reached level.
		reachedLevelNumber = DataManager.OnLevelComplete(reachedLevelNumber, currentLevelName, stars);

		
		// Only a better result is stored: replaying a 3-star level with 1 star keeps 3.
		if (PlayerPrefs.GetInt(currentLevelName) < stars)
		{
			PlayerPrefs.SetInt(currentLevelName, stars);
		}



		// Re-lights the level buttons from the saved counts; this only turns stars on and never
		// off.
		for (int i = 0; i < 30; i++)
		{
			for (int j = 0; j < PlayerPrefs.GetInt("Level" + (i + 1)); j++)
			{
				UIManager.instance.Levels[i].GetComponent<LevelEditor>().stars[j].SetActive(true);
			}
		}
	}

	public void OnGameOver()
	{
		inGamePlayPanel.gameObject.SetActive(false);
		gameOverPanel.gameObject.SetActive(true);
	}


	/// <summary>
	/// A button named anything other than ON or OFF leaves the setting unchanged.
	/// </summary>
	public void OnSoundOnOff()
	{
		if (UIButton.current.name.Equals("ON"))
		{
			PlayerPrefs.SetString("SOUND", "ON");
		}
		if (UIButton.current.name.Equals("OFF"))
		{
			PlayerPrefs.SetString("SOUND", "OFF");
		}
	}

	public UIToggle[] toggly;
	public GameObject[] tlacitkaa;
	/// <summary>
	/// Set by the on-screen control buttons: horizon becomes 1 or -1 while pressed, verti -1 or 1,
	/// and the Konec handlers set each back to 0.
	/// </summary>
	public float horizon = 0;
	public float verti;
	
	/// <summary>
	/// Uses the same mapping as Start: control 0 with all four tlacitkaa shown; typOvladaniGyro
	/// stores 1 and hides them.
	/// </summary>
	public void typOvladaniButtony()
	{
		
		PlayerPrefs.SetInt("control", 0);

		tlacitkaa[0].SetActive(true);
		tlacitkaa[1].SetActive(true);
		tlacitkaa[2].SetActive(true);
		tlacitkaa[3].SetActive(true);
	}

	public void typOvladaniGyro()
	{
		PlayerPrefs.SetInt("control", 1);


		tlacitkaa[0].SetActive(false);
		tlacitkaa[1].SetActive(false);
		tlacitkaa[2].SetActive(false);
		tlacitkaa[3].SetActive(false);
	}
	#region Horizontal Movement
	public void hor1()
	{
		horizon = 1f;
		print("hor1");
	}
	public void hor2()
	{
		horizon = -1f;
		print("hor2");
	}
	public void horKonec()
	{
		horizon = 0f;
		print("hor0");
	}

	public void ver1()
	{
		verti = -1f;
		print("ver1");
	}
	public void ver2()
	{
		verti = 1f;
		print("ver2");
	}
	public void verKonec()
	{
		verti = 0f;
		print("ver0");
	}

	#endregion
	/// <summary>
	/// Ignored while a slide runs; the first moveBike coroutine to finish sets isLeftOrRight back
	/// to true.
	/// </summary>
	public void OnLeftArrowBike()
	{
		if (isLeftOrRight)
		{
			bikeCounter--;
			isLeftOrRight = false;
			foreach (Transform bike in Bikes)
			{
				StartCoroutine(moveBike(bike, bike.localPosition - new Vector3(1000, 0, 0)));
			}
		}
		
	}

	public void OnRightArrowBike()
	{
		if (isLeftOrRight)
		{
			bikeCounter++;
			isLeftOrRight = false;
			foreach (Transform bike in Bikes)
			{
				StartCoroutine(moveBike(bike, bike.localPosition + new Vector3(1000, 0, 0)));
			}
		}
		
	}

	public void OnSelectBike()
	{
		homePanel.gameObject.SetActive(true);
		mainPanel.gameObject.SetActive(true);
		bikeSelectionPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Lerps from the current position with a t that grows each frame, so the motion eases out and
	/// lands exactly on newPos once i reaches 1, after about one second of game time.
	/// </summary>
	IEnumerator moveBike(Transform bike, Vector3 newPos)
	{
		float i = 0;
		while (i < 1)
		{
			i += Time.deltaTime;
			bike.localPosition = Vector3.Lerp(bike.localPosition, newPos, i);
			yield return 0;
		}
		isLeftOrRight = true;

	}
    /// <summary>
    /// True for five seconds after showAd accepts a call; further calls are ignored until
    /// ReklamaFalse clears it.
    /// </summary>
    private bool Reklama = false;
    public GameObject[] reklamy; 
    /// <summary>
    /// Shows an ad from the provider whose index is stored under "ad", then stores the next one,
    /// cycling 0, 1, 2, 0. reklamy must hold the matching components at indices 0 to 2.
    /// </summary>
    public void showAd()
    {
        if (Reklama == true)
            return;

        Reklama = true;
        int adtype = PlayerPrefs.GetInt("ad");
        if (adtype == 0)
        {
            reklamy[adtype].GetComponent<Applovin_example>().showAddFullScreen();
        }
        else if (adtype == 1)
        {
            reklamy[adtype].GetComponent<UnityAdsPlay>().ShowAd();
        }
        else if (adtype == 2)
        {
            reklamy[adtype].GetComponent<ChartBoostC>().ShowCharboostAd();
        }

        adtype++;
        if (adtype > 2)
            adtype = 0;

        PlayerPrefs.SetInt("ad",adtype);

        // Invoke counts scaled time, so while paused at timeScale 0.000001 the lock stays set.
        Invoke("ReklamaFalse", 5f);

    }

    private void ReklamaFalse()
    {
        Reklama = false; 
    
    }

}
