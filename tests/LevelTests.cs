/*
 * Drives a level through the controller's message names and checks the game manager,
 * Time.timeScale, PlayerPrefs, Application and the log after set amounts of game time. Messages go
 * through SendMessage, so the controller object must be active and each string must match a method
 * on one of its scripts, or nothing runs and a no-receiver line is logged. Host.Frame and Host.Run
 * advance the engine, including the iTween components that slide dialogs in straight lines over
 * scaled time. GameObject.Find only sees objects active in the hierarchy, so a null result means
 * hidden or destroyed, and objects a step will hide are looked up beforehand so their activeSelf
 * can still be read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void ChargingTheEnemiesWinsTheLevel()
	{
		level.Play();
		Assert.Equal(3, manager.NumOfEnemiesHit);
		Assert.Equal(2, manager.currentLevel);
		Assert.True(manager.PlayerHealth > 0);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("CAWrapper: interstitial shown for scene 3", log.ToString());
		level.controller.SendMessage("NextBtn");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void StartResetsTheLevel()
	{
		// Every value starts away from its reset value, so the single frame below proves that the
		// level's first frame sets each one back: health 50, no kills, camera 1, time and audio
		// running.
		manager.PlayerHealth = 0;
		manager.NumOfEnemiesHit = 2;
		manager.currentCamera = 4;
		manager.gameoverStatus = true;
		AudioListener.pause = true;
		Time.timeScale = 0;
		Host.Frame();
		Assert.Equal(50, manager.PlayerHealth);
		Assert.Equal(0, manager.NumOfEnemiesHit);
		Assert.Equal(1, manager.currentCamera);
		Assert.False(manager.gameoverStatus);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, Time.timeScale);
		Assert.True(manager.isAttackPos);
		Assert.Contains("ConsoliAds: screen Game Play Screen", log.ToString());
		Assert.Contains("ConsoliAds: banner hidden", log.ToString());
	}

	[Fact]
	public void CounterShowsThisFramesKillsOfTheThreshold()
	{
		Host.Frame();
		// The text is only rewritten during a frame, so the count is raised after the first frame
		// and read after the second.
		manager.NumOfEnemiesHit = 2;
		Host.Frame();
		Assert.Equal("Enemies Killed:2/3", Find("ZombieKilled").GetComponent<Text>().text);
	}

	[Fact]
	public void DismissingTheHelpScreenStartsPlay()
	{
		Host.Frame();
		level.controller.SendMessage("hideHelpScreen");
		Assert.False(manager.pauseStatus);
		Assert.True(manager.isGameStart);
		// The help screen and dialog are read mid-slide at 1.6 s and at rest 2.1 s later; changing
		// a tween's time or target in the level moves these expected points.
		Host.Run(1.6f);
		Near(new Vector3(-8.7f, 0, 2), Find("HelpScreen").transform.localPosition);
		Near(new Vector3(0, 0.93f, 6), Find("HelpDialog1").transform.localPosition);
		Host.Run(2.1f);
		Near(new Vector3(0, 2.6f, 6), Find("HelpDialog1").transform.localPosition);
	}

	[Fact]
	public void ModeOneStartsTheTimerAndHidesTheBoxes()
	{
		manager.selectedMode = 1;
		Host.Frame();
		// Cleared after the first frame, so the true read below can only come from hideHelpScreen
		// in mode 1.
		manager.startTimer = false;
		level.controller.SendMessage("hideHelpScreen");
		Assert.True(manager.startTimer);
		Assert.Null(Find("Boxes"));
		Host.Run(2);
		Near(new Vector3(0, 2.6f, 6), Find("HelpDialog1").transform.localPosition);
	}

	// Health and kills that end the level on the same frame make it a loss, once.
	[Fact]
	public void NoHealthLosesTheLevel()
	{
		Host.Frame();
		level.intro.skipText();
		// Looked up while still active, since Find cannot return them once the loss has hidden
		// them.
		GameObject[] hidden = { Find("WinText"), Find("PauseText"), Find("ResumeBtn"), Find("NextButton") };
		manager.PlayerHealth = 0;
		manager.NumOfEnemiesHit = 3;
		Host.Frame();
		Assert.True(Find("GameOverSound").GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(Find("GameOverText"));
		Assert.True(level.intro.finalDialogCam.activeSelf);
		Assert.All(hidden, o => Assert.False(o.activeSelf));
		// Time still runs 3.4 s after the loss and has stopped by 6.4 s, when the dialog box has
		// slid to the origin.
		Host.Run(3.4f);
		Assert.Equal(1, Time.timeScale);
		Host.Run(3);
		Assert.Equal(0, Time.timeScale);
		Near(Vector3.zero, Find("DialogBox").transform.localPosition);
		Assert.Equal(1, Count("CAWrapper: interstitial shown for scene 3"));
		Assert.Equal(1, manager.currentLevel);
		Assert.Equal(0, Count("GameWin"));
	}

	[Fact]
	public void KillsAtTheThresholdWinTheLevel()
	{
		Host.Frame();
		// Hidden on purpose before the win, so the later activeSelf of true shows that the win
		// turns it back on.
		GameObject rateUs = Find("RateUsBtn");
		rateUs.SetActive(false);
		manager.NumOfEnemiesHit = 3;
		Host.Frame();
		Assert.True(Find("WinSound").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(2, manager.currentLevel);
		// trackcounter is read with a default of 0, so the win is what stored 1.
		Assert.Equal(1, PlayerPrefs.GetInt("trackcounter", 0));
		Assert.NotNull(Find("WinText"));
		Assert.Null(Find("GameOverText"));
		Assert.True(rateUs.activeSelf);
		Host.Run(3.7f);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("CAWrapper: interstitial shown for scene 3", log.ToString());
	}

	// An old level's win leaves the saved counter, and it stops at 10.
	[Theory]
	[InlineData(2, 5, 5)]
	[InlineData(10, 10, 10)]
	public void WinRaisesTheSavedCounterOnlyPastItAndToTen(int currentLevel, int before, int after)
	{
		manager.currentLevel = currentLevel;
		PlayerPrefs.SetInt("trackcounter", before);
		Host.Frame();
		manager.NumOfEnemiesHit = 3;
		Host.Frame();
		Assert.Equal(after, PlayerPrefs.GetInt("trackcounter", 0));
	}

	[Fact]
	public void FinalWinOffersSupportInsteadOfTheNextLevel()
	{
		manager.currentLevel = 10;
		Host.Frame();
		level.intro.skipText();
		manager.NumOfEnemiesHit = 3;
		Host.Frame();
		// A null here means the next-level button is hidden on the last level, while the support
		// button is shown in its place.
		Assert.Null(Find("NextButton"));
		Assert.NotNull(Find("SupportUsBtn"));
		Assert.True(level.intro.finalDialogCam.activeSelf);
	}

	[Fact]
	public void PauseOpensTheDialogAndResumeClosesIt()
	{
		Host.Frame();
		level.controller.SendMessage("pauseButton");
		// Pausing while the intro dialog is still up logs nothing; only after skipText does the
		// second pauseButton open the dialog.
		Assert.Equal(0, Count("Pause called !"));
		level.intro.skipText();
		// Captured while active, before the pause hides all but PauseText, so the resume can be
		// checked to show all four again.
		GameObject[] texts = { Find("WinText"), Find("GameOverText"), Find("NextButton"), Find("PauseText") };
		level.controller.SendMessage("pauseButton");
		Assert.Equal(new bool[] { false, false, false, true }, System.Array.ConvertAll(texts, o => o.activeSelf));
		Host.Run(0.6f);
		Assert.Equal(0, Time.timeScale);
		Near(Vector3.zero, Find("DialogBox").transform.localPosition);
		level.controller.SendMessage("resumeBtn");
		Assert.Equal(1, Time.timeScale);
		Host.Run(0.6f);
		// After resume the dialog slides back out to x -900 within 0.6 s, with time running again.
		Near(new Vector3(-900, 0, 0), Find("DialogBox").transform.localPosition);
		Assert.All(texts, o => Assert.True(o.activeSelf));
		level.controller.SendMessage("pauseButton");
		Host.Run(0.6f);
		// The first pause in this test showed no ad, so this single Heyzap line comes from the
		// second pause.
		Assert.Equal(1, Count("Heyzap: interstitial shown"));
	}

	[Fact]
	public void ReplayUndoesTheWinAndReloadsTheScene()
	{
		// Set to a level other than 0, so keeping 5 shows replay reloads the same scene and the 0
		// after mainMenuBtn shows the menu load.
		Application.loadedLevel = 5;
		Host.Frame();
		manager.NumOfEnemiesHit = 3;
		Host.Frame();
		Controller controller = level.controller.GetComponent<Controller>();
		controller.replayBtn();
		// Replay takes back the win's step from level 1 to 2, and the player can no longer be
		// found once the reload runs.
		Assert.Equal(1, manager.currentLevel);
		Assert.Equal(5, Application.loadedLevel);
		Assert.Null(Find("Player"));
		Assert.Contains("ReplayButtonUp", log.ToString());
		controller.mainMenuBtn();
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("MainMenuButtonUp", log.ToString());
	}

	[Fact]
	public void RateUsAndMoreAppsOpenTheirPages()
	{
		Host.Frame();
		level.controller.SendMessage("rateUsBtn");
		Assert.Equal("market://details?id=com.example.animalcharge", Application.openedURL);
		level.controller.SendMessage("moreFunBtn");
		Assert.Equal(ads.asMoreAppsURL, Application.openedURL);
		Assert.Contains("ConsoliAds: event ButtonClick, GamePlayScreen, RateUs, 0", log.ToString());
		Assert.Contains("moreFunURL", log.ToString());
	}

	[Fact]
	public void SupportDialogAsksTheStoreForTheDonation()
	{
		Controller controller = level.controller.GetComponent<Controller>();
		controller.supportGame();
		Assert.True(controller.SupportDialog.activeSelf);
		controller.giveDonation();
		Assert.False(controller.SupportDialog.activeSelf);
		Assert.Contains("Store: donation not paid, nothing granted", log.ToString());
		Assert.Contains("giveDonation", log.ToString());
		controller.supportGame();
		controller.noThanksBtn();
		Assert.False(controller.SupportDialog.activeSelf);
	}

	[Fact]
	public void DashboardButtonsWorkWhilePlaying()
	{
		Host.Frame();
		Controller controller = level.controller.GetComponent<Controller>();
		// Before skipText the accelerator ignores its button; after it, each Down sets and each Up
		// clears its flag.
		level.controller.SendMessage("AccelDown");
		Assert.False(controller.isAccelEnabled);
		level.intro.skipText();
		level.controller.SendMessage("AccelDown");
		level.controller.SendMessage("BreakDown");
		Assert.True(controller.isAccelEnabled && controller.isBreakEnabled);
		level.controller.SendMessage("AccelUp");
		level.controller.SendMessage("BreakUp");
		Assert.False(controller.isAccelEnabled || controller.isBreakEnabled);
		level.controller.SendMessage("DriveForward");
		// The first DriveForward leaves driving off; once 0.6 s have moved the Nob, a second call
		// turns it on and DriveBack turns it off.
		Assert.False(controller.isDriveEnabled);
		Host.Run(0.6f);
		Near(new Vector3(3.38f, -0.53f, 6.916002f), Find("Nob").transform.localPosition);
		level.controller.SendMessage("DriveForward");
		Assert.True(controller.isDriveEnabled);
		level.controller.SendMessage("DriveBack");
		Assert.False(controller.isDriveEnabled);
		// Each SetCurrentCamera switches between the two cameras, moving the dashboard to x -8 for
		// the first and x 0 for the second.
		level.controller.SendMessage("SetCurrentCamera");
		Assert.True(controller.cameraArray[0].GetComponent<Camera>().enabled);
		Assert.False(controller.cameraArray[1].GetComponent<Camera>().enabled);
		Assert.Equal(-8, controller.dashBoard.transform.localPosition.x);
		level.controller.SendMessage("SetCurrentCamera");
		Assert.True(controller.cameraArray[1].GetComponent<Camera>().enabled);
		Assert.Equal(0, controller.dashBoard.transform.localPosition.x);
	}

	[Fact]
	public void EveryThirdBoxShowsTheSecondHelpDialog()
	{
		Host.Frame();
		GameObject box = Find("Box1");
		// The box number is passed as the message value; box 1 is hidden, its sound plays and one
		// box is counted.
		level.controller.SendMessage("loadBoxes", 1);
		Assert.False(box.activeSelf);
		Assert.True(Find("BoxSound").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, manager.numBoxes);
		level.controller.SendMessage("loadBoxes", 2);
		// Cleared before the third box, so the timer is seen to stay off while the second help
		// dialog is shown and to start once it has slid away.
		manager.startTimer = false;
		level.controller.SendMessage("loadBoxes", 3);
		// The third box brings the count back to 0, which is when the second help dialog comes in.
		Assert.Equal(0, manager.numBoxes);
		Host.Run(0.6f);
		Near(new Vector3(0, 0.93f, 6), Find("HelpDialog2").transform.localPosition);
		Assert.False(manager.startTimer);
		Host.Run(2);
		Near(new Vector3(0, 2.6f, 6), Find("HelpDialog2").transform.localPosition);
		Assert.True(manager.startTimer);
	}

	[Fact]
	public void NotificationPinAndResumeEnvironment()
	{
		Host.Frame();
		GameObject notice = Level.Make("Notice");
		// The notice object itself is passed as the value, so the controller tweens that object.
		level.controller.SendMessage("showNotification", notice);
		level.controller.SendMessage("levelMapIndicator");
		Host.Run(0.5f);
		// The pin is scaled to 40, 1, 40 at 0.5 s and back to 1 at 1 s, while the notice reaches z
		// 6 at x 0 and leaves for x -8 by 3 s.
		Near(new Vector3(40, 1, 40), Find("Pin").transform.localScale);
		Host.Run(0.5f);
		Near(Vector3.one, Find("Pin").transform.localScale);
		Near(new Vector3(0, 0, 6), notice.transform.localPosition);
		Host.Run(2);
		Near(new Vector3(-8, 0, 6), notice.transform.localPosition);
		// Time is stopped by hand, so resumeEnvironment alone must set it back to 1.
		Time.timeScale = 0;
		level.controller.SendMessage("resumeEnvironment");
		Assert.Equal(1, Time.timeScale);
	}
}
