/*
 * Drives the game through Program.Run with the same command lines the console host reads, then
 * checks UIManager's widgets, PlayerPrefs and the engine's statics. Each test begins with Launch,
 * which resets preferences, time scale and the quit flag before Program.Start loads StartScene,
 * and that load clears the engine's objects and coroutines and rebuilds the scene. Output swaps
 * Console.Out to capture what commands print, such as the ad components' lines and OpenURL. Each
 * frame is 1/60 s, so "frames 300" is five seconds of coroutine waits at time scale 1.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// UIManager and the engine keep statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UIManagerTests
{
	/// <summary>
	/// Read afresh on each use, so a test that goes back to StartScene sees whatever
	/// UIManager.instance is then.
	/// </summary>
	static UIManager Ui { get { return UIManager.instance; } }

	// A fresh run of the program: nothing saved but the given star counts.
	static void Launch(params (string level, int stars)[] saved)
	{
		// PlayerPrefs live in a static dictionary for the whole run, so one test's saves would
		// otherwise reach the next.
		PlayerPrefs.DeleteAll();
		// A test that pauses leaves the time scale near 0, which would stall every WaitForSeconds
		// in the next.
		Time.timeScale = 1;
		Engine.quit = false;
		foreach ((string level, int stars) in saved)
		{
			// Stars are saved as ints under the level's button name, the same keys the asserts
			// read with GetInt("Level1").
			PlayerPrefs.SetInt(level, stars);
		}
		Program.Start();
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Run(line);
		}
	}

	/// <summary>
	/// Console.Out is restored in finally, so a command that throws still leaves later output going
	/// to the real console.
	/// </summary>
	static string Output(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Run(lines);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// 400 frames are about 6.7 s at time scale 1, enough for the selected level to be running by
	/// the following asserts.
	/// </summary>
	static void Play(int level) { Run("OnLevelSelect Level" + level, "frames 400"); }
	/// <summary>
	/// Levels are counted from 1 here but stored from 0, so level 1 is Levels[0].
	/// </summary>
	static bool Locked(int level) { return Program.Locked(Ui.Levels[level - 1]); }
	static int Stars(int level) { return Program.Stars(Ui.Levels[level - 1]); }
	static int CompleteStars() { return Program.CompleteStars(); }
	static bool Shown(UIPanel panel) { return Program.Shown(panel.transform); }

	[Fact]
	public void FirstStartWritesDefaultsAndOpensOnlyLevel1()
	{
		Launch();
		Assert.True(Shown(Ui.homePanel));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("Temp"));
		Assert.Equal(0, PlayerPrefs.GetInt("control"));
		Assert.Equal("ON", PlayerPrefs.GetString("SOUND"));
		Assert.False(Locked(1));
		Assert.True(Locked(2));
	}

	[Fact]
	public void StartRestoresSavedStarsAndUnlocks()
	{
		Launch(("Level1", 3), ("Level2", 1));
		Assert.False(Locked(3));
		Assert.True(Locked(4));
		Assert.Equal(3, Stars(1));
		Assert.Equal(1, Stars(2));
	}

	[Fact]
	public void MenuAndLevelPages()
	{
		Launch();
		Run("OnPlay");
		Assert.Equal(0, Ui.levelPanel.transform.localPosition.x);
		Assert.NotEqual(0, Ui.homePanel.transform.localPosition.x);
		Run("OnRightArrow", "OnRightArrow");
		Assert.False(Ui.rightArrow.gameObject.activeSelf);
		Run("OnLeftArrow");
		Assert.True(Ui.rightArrow.gameObject.activeSelf && Ui.leftArrow.gameObject.activeSelf);
		Run("escape");
		Assert.Equal(0, Ui.homePanel.transform.localPosition.x);
		Assert.NotEqual(0, Ui.levelPanel.transform.localPosition.x);
		Assert.False(Engine.quit);
		Run("OnSetting", "escape");
		Assert.True(Ui.home.activeSelf && !Ui.setting.activeSelf);
		Assert.False(Engine.quit);
		Run("escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void StartALevel()
	{
		Launch();
		// Level 2 is locked on a first start, so pressing it is expected to open neither the
		// loading nor the gameplay panel.
		Run("OnLevelSelect Level2", "frames 400");
		Assert.False(Ui.loadingpanel.gameObject.activeSelf || Ui.inGamePlayPanel.gameObject.activeSelf);
		Play(1);
		Assert.True(Ui.inGamePlayPanel.gameObject.activeSelf && UIManager.isGameStart);
		Assert.Equal("Level 1", Ui.levelDisplay.text);
		Assert.Equal("0/" + Ui.coinsPerLevel[0], Ui.collectedCoins.text);
		Assert.True(SoundManger.instance.engineSound.isPlaying);
	}

	[Fact]
	public void PauseAndContinueWithEscape()
	{
		Launch();
		Play(1);
		Run("escape");
		Assert.True(Ui.pausePanel.gameObject.activeSelf && Time.timeScale < 0.001f);
		Assert.True(Ui.reklamy[0].GetComponent<Applovin_example>().pause);
		// A second Escape at once is expected to leave the game paused; only after 70 more frames
		// does Escape resume it.
		Run("escape");
		Assert.True(Ui.pausePanel.gameObject.activeSelf);
		Run("frames 70", "escape");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Ui.inGamePlayPanel.gameObject.activeSelf);
		Run("escape", "frames 70", "OnContinue", "escape");
		Assert.True(Ui.pausePanel.gameObject.activeSelf && Time.timeScale < 0.001f);
	}

	[Fact]
	public void LevelCompleteCountsStarsAndKeepsTheBest()
	{
		Launch();
		Play(1);
		// With minScore[0] = 1000 this scores 1600, which is expected to earn two stars.
		int score = Ui.minScore[0] + 600;
		Run("score " + score, "OnGameComplete", "frames 100");
		Assert.Equal(score.ToString(), LevelComplete.instance.score.text);
		Assert.Equal(2, CompleteStars());
		Assert.Equal(2, PlayerPrefs.GetInt("Level1"));
		Assert.False(Locked(2));
		Assert.True(Ui.levelCompletePanelButtons.activeSelf);
		// A replay scoring 1100 earns one star, yet the saved count stays at 2, the best so far.
		Run("OnReplay", "frames 200", "score " + (Ui.minScore[0] + 100), "OnGameComplete", "frames 100");
		Assert.Equal(1, CompleteStars());
		Assert.Equal(2, PlayerPrefs.GetInt("Level1"));
	}

	[Fact]
	public void LevelCompleteBelowMinScoreAndOnTheLastLevel()
	{
		Launch();
		Play(1);
		// 900 is below the minimum of 1000, so no star is saved and level 2 stays locked.
		Run("score " + (Ui.minScore[0] - 100), "OnGameComplete", "frames 100");
		Assert.True(Locked(2));
		Assert.Equal(0, PlayerPrefs.GetInt("Level1"));
		Run("OnReplay", "frames 200", "score 0", "OnGameComplete", "frames 10");
		Assert.Equal("0", LevelComplete.instance.score.text);
		Assert.True(Ui.levelCompletePanelButtons.activeSelf);

		// One saved star on level 29 unlocks level 30; minScore[29] is 3900, so the ride scores
		// 5000 for three stars, and the last level has no next-level button.
		Launch(("Level29", 1));
		Play(30);
		Run("score " + (Ui.minScore[29] + 1100), "OnGameComplete", "frames 300");
		Assert.False(Ui.NextlevelButton.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("Level30"));
	}

	[Fact]
	public void NextReplayAndMenuAfterALevel()
	{
		Launch();
		Play(1);
		Run("score " + (Ui.minScore[0] + 100), "OnGameComplete", "frames 100", "OnNextLevel", "frames 400");
		Assert.Equal("Level 2", Ui.levelDisplay.text);
		// Build index and level number agree because StartScene takes index 0.
		Assert.Equal(2, Application.loadedLevel);
		Run("OnReplay");
		Assert.True(Shown(Ui.fadepanel));
		Run("frames 200");
		Assert.True(Ui.inGamePlayPanel.gameObject.activeSelf && Ui.fadepanel.alpha == 0);
		Assert.Equal(2, Application.loadedLevel);
		Run("OnMenu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Shown(Ui.homePanel) && !Ui.inGamePlayPanel.gameObject.activeSelf);
		// OnMenu rebuilds the start scene, but LoadLevel leaves PlayerPrefs alone, so the unlock
		// from level 1 survives.
		Assert.False(Locked(2));
	}

	[Fact]
	public void GameOverAndRespawn()
	{
		Launch();
		Play(1);
		// The test stages the crash itself: bike hidden, ragdoll shown.
		BikeController.instance.gameObject.SetActive(false);
		BikeController.instance.characterRagdoll.SetActive(true);
		Run("OnGameOver");
		Assert.True(Ui.gameOverPanel.gameObject.activeSelf && !Ui.inGamePlayPanel.gameObject.activeSelf);
		Run("OnRepos");
		Assert.False(BikeController.instance.characterRagdoll.activeSelf);
		Assert.True(BikeController.instance.gameObject.activeSelf);
		Assert.Equal(Ui.newBikePos.y, BikeController.instance.transform.localPosition.y);
		// Play is expected to resume between 30 and 50 frames after the respawn, that is between
		// 0.5 s and 0.83 s.
		Run("frames 30");
		Assert.False(UIManager.isGameStart);
		Run("frames 20");
		Assert.True(UIManager.isGameStart);
	}

	[Fact]
	public void SettingsAreSavedAndRestored()
	{
		Launch();
		Run("OnSetting", "OnSoundOnOff OFF", "typOvladaniGyro");
		Assert.True(Ui.setting.activeSelf && !Ui.home.activeSelf);
		Assert.All(Ui.tlacitkaa, button => Assert.False(button.activeSelf));
		// The slider is set directly; the save stores 0.02 while the slider is expected to read
		// 0.06 afterwards.
		Ui.Temp.value = 0.02f;
		Run("gyro", "OnSettingBack");
		Assert.Equal(0.02f, PlayerPrefs.GetFloat("Temp"));
		Assert.Equal(0.06f, Ui.Temp.value);
		Assert.True(Ui.home.activeSelf);
		Run("OnReset");
		Assert.All(Ui.tlacitkaa, button => Assert.False(button.activeSelf));
		Assert.True(Ui.toggly[1].startsActive);
		Assert.Equal(0.06f, Ui.Temp.value);
		Play(1);
		Assert.False(SoundManger.instance.engineSound.isPlaying);
	}

	[Fact]
	public void HelpOpensAndCloses()
	{
		Launch();
		Run("OnHelp");
		Assert.True(Ui.instructionPanel.gameObject.activeSelf && Ui.instructionPanel.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(Ui.homePanel.gameObject.activeSelf);
		Run("OnHelpback");
		Assert.False(Ui.instructionPanel.gameObject.activeSelf);
		Assert.True(Ui.homePanel.gameObject.activeSelf);
	}

	[Fact]
	public void BikeSelection()
	{
		Launch();
		Run("OnupGrade");
		Assert.True(Ui.bikeSelectionPanel.gameObject.activeSelf && !Ui.bikeLeftArrow.gameObject.activeSelf);
		// Two quick presses are expected to move only one bike, so the counter reads 1.
		Run("OnRightArrowBike", "OnRightArrowBike");
		Assert.Equal(1, Ui.bikeCounter);
		Run("frames 70");
		// Bikes start at x = -1000 * i, so after one step bike 1 sits at 0 and bike 0 at 1000.
		Assert.Equal(0, Ui.Bikes[1].localPosition.x);
		Assert.Equal(1000, Ui.Bikes[0].localPosition.x);
		Assert.True(Ui.bikeLeftArrow.gameObject.activeSelf);
		Run("OnRightArrowBike", "frames 70");
		Assert.False(Ui.bikeRightArrow.gameObject.activeSelf);
		Run("OnSelectBike");
		Assert.True(Ui.homePanel.gameObject.activeSelf && !Ui.bikeSelectionPanel.gameObject.activeSelf);
	}

	[Fact]
	public void SteeringButtons()
	{
		Launch();
		Run("hor1");
		Assert.Equal(1, Ui.horizon);
		Run("hor2");
		Assert.Equal(-1, Ui.horizon);
		Run("ver2");
		Assert.Equal(1, Ui.verti);
		Run("ver1", "horKonec", "verKonec");
		Assert.Equal(0, Ui.horizon);
		Assert.Equal(0, Ui.verti);
	}

	[Fact]
	public void AdsRotateFiveSecondsApart()
	{
		Launch();
		Assert.Contains("AppLovin", Output("showAd"));
		Assert.Equal(1, PlayerPrefs.GetInt("ad"));
		// 200 frames are 3.3 s, so a second request is expected to print no ad at all.
		Assert.DoesNotContain("ad asked", Output("frames 200", "showAd"));
		// 110 more frames bring the total to 310, about 5.2 s, so the next network in turn, Unity
		// Ads, is shown.
		Assert.Contains("Unity Ads", Output("frames 110", "showAd"));
		Assert.Contains("Chartboost", Output("frames 310", "showAd"));
		// After the third network the counter wraps back to 0 and AppLovin comes round again.
		Assert.Equal(0, PlayerPrefs.GetInt("ad"));
		Assert.Contains("AppLovin", Output("frames 310", "showAd"));
	}

	[Fact]
	public void MoreGamesOpensTheStoreOrAmazon()
	{
		Launch();
		Assert.Contains("OpenURL market://", Output("OnMoreGames"));
		Ui.amazon = true;
		string amazon = Output("OnMoreGames");
		Assert.Contains("amazon.com", amazon);
		Assert.DoesNotContain("market://", amazon);
		// Splitting on OpenURL gives one more piece than there are matches, so 4 means each of the
		// four commands opened one URL.
		Assert.Equal(4, Output("facebook", "google", "youtube", "OnReview").Split("OpenURL").Length - 1);
	}
}
