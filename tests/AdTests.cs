/*
 * Checks the ad mediation by the lines it writes to the console: which networks start and how
 * often, which network each ShowAd call for a scene reaches, that a network answers false until it
 * is initialized, and that the remove-ads flag keeps every show line out of the log. Each test
 * starts from the fresh engine, ads object and level that GameTest builds, and Count tallies how
 * often a substring occurs in the captured log.
 */
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
	[Fact]
	public void StartCreatesAndStartsEachNamedNetworkOnce()
	{
		CAWrapper.initialized = false;
		Host.Run(0.1f);
		foreach (string network in new string[] { "APPITUP", "HeyzapInterstitial", "HEYZAPVIDEO", "StartAppInterstitial" })
		{
			Assert.Equal(1, Count("ADNETWORK: INITIALIZE " + network));
		}
		Assert.Equal(2, Count("ADNETWORK: INITIALIZE REVMOBVIDEO"));
		Assert.Equal(1, Count("App Key INIT:consoliads-app-key"));
	}

	// The pause scene skips its first call, and its StartApp network answers false, so the scene's
	// failOver shows instead.
	[Fact]
	public void ScenesShowTheirNetworksInTurnAndFailOver()
	{
		Host.Frame();
		ads.ShowAd(2);
		Assert.Equal(0, Count(" shown"));
		ads.ShowAd(2);
		Assert.Equal(1, Count("Heyzap: interstitial shown"));
		ads.ShowAd(2);
		Assert.Equal(1, Count("Heyzap: video shown"));
		ads.ShowAd(2);
		Assert.Equal(1, Count("Revmob: rewarded video shown"));
		ads.ShowAd(3);
		ads.ShowAd(3);
		ads.ShowAd(3);
		Assert.Equal(2, Count("CAWrapper: interstitial shown for scene 3"));
		Assert.Equal(1, Count("Revmob: video shown"));
	}

	// A network that was not started answers false; a Revmob video loads its next after each show.
	[Fact]
	public void NetworksShowOnlyOnceStarted()
	{
		CAWrapper.initialized = false;
		CAInterstitial interstitial = new CAInterstitial();
		Assert.False(interstitial.showAd(2));
		interstitial.initialize("ConsoliAds", SystemInfo.deviceUniqueIdentifier);
		Assert.True(interstitial.showAd(2));
		CARevmobVideo video = new CARevmobVideo();
		video.initialize("ConsoliAds", SystemInfo.deviceUniqueIdentifier);
		Assert.True(video.showAd(2));
		Assert.True(video.showAd(2));
	}

	[Fact]
	public void RemoveAdsLeavesThePauseAndEndDialogsWithoutAds()
	{
		// The flag is saved before StartPlay, so it is already in place when the level's first
		// frame runs.
		PlayerPrefs.SetInt("cts_unlock_remove_ads", 1);
		StartPlay();
		for (int i = 0; i < 2; i++)
		{
			level.controller.SendMessage("pauseButton");
			Host.Run(0.6f);
			level.controller.SendMessage("resumeBtn");
		}
		manager.NumOfEnemiesHit = 3;
		Host.Run(4);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(3, Count("Stop Environment called!"));
		// Every show line the other tests expect contains " shown", so zero means no network
		// showed anything; the three stop lines are the two pauses plus one more after the kill
		// count reached 3.
		Assert.Equal(0, Count(" shown"));
	}
}
