/*
 * Drives GameManager and Ads through the stubbed engine, ad networks and store, and checks what is
 * shown, saved and counted after each call. xUnit builds a new instance for each test, so the
 * field objects are fresh but static stub state carries over. The constructor resets the static
 * state the tests read, clears Ads' private static _instance and builds the scene as the example
 * start does. Each test wakes the objects with Wake before pressing buttons as method calls.
 */
using System.Collections.Generic;
using System.Reflection;
using GoogleMobileAds.Api;
using SIS;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	readonly GameObject adsObject = new GameObject (), scene = new GameObject ();
	readonly Ads ads;
	readonly GameManager gm;

	public GameTests ()
	{
		// Cleared so this test's Ads counts as the first one, which is kept, and not as a later
		// one, which is destroyed.
		typeof (Ads).GetField ("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		AdNetwork.hasAd = Advertisement.ready = true;
		AdNetwork.interstitialsShown = UFE.storyBattlesWon = 0;
		Advertisement.viewerEnds = ShowResult.Finished;
		Advertisement.shown.Clear ();
		DBManager.bought.Clear ();
		DBManager.funds.Clear ();
		SceneManager.sceneAsked = null;
		Application.levelAsked = -1;
		// -1 tells an unwritten value apart from the 0 or 1 the tests expect.
		PlayerPrefs.SetInt ("RoundWon", -1);
		UFE.gameMode = GameMode.VersusMode;

		ads = adsObject.AddComponent<Ads> ();
		gm = scene.AddComponent<GameManager> ();
		// Fields whose names end in Button start active and all other GameObject fields start
		// hidden, so a test sees what each call toggles.
		foreach (var field in typeof (GameManager).GetFields ())
			if (field.FieldType == typeof (GameObject)) {
				var o = new GameObject ();
				o.SetActive (field.Name.EndsWith ("Button"));
				field.SetValue (gm, o);
			}
		gm.pausePanel.AddComponent<DefaultPauseScreen> ();
		gm.battleGUI.AddComponent<DefaultBattleGUI> ();
		gm.controlFreak.AddComponent<CanvasGroup> ();
		gm.cfPanel = new GameObject ().AddComponent<RectTransform> ();
		// -80 shows whether the controls moved: waiting for the tap keeps it, and a no-ads
		// purchase makes it 0 while x stays 5.
		gm.cfPanel.offsetMin = new Vector2 (5, -80);
		gm.endTitleText = new GameObject ().AddComponent<Text> ();
		gm.coinText = new GameObject ().AddComponent<Text> ();
	}

	/// <summary>
	/// Every object gets Awake before any gets Start, as Unity orders them.
	/// </summary>
	static void Wake (params GameObject[] objects)
	{
		foreach (var message in new[] { "Awake", "Start" })
			foreach (var o in objects)
				o.SendMessage (message);
	}

	void StartBattle ()
	{
		Wake (adsObject, scene);
		gm.TapToStart ();
	}

	[Fact]
	public void FirstAdsIsKeptAndALaterOneReloadsItAndGoes ()
	{
		// The first Ads wakes with nothing to load, so the interstitial shown at the end can only
		// have been loaded by the later Ads.
		AdNetwork.hasAd = Advertisement.ready = false;
		Wake (adsObject);
		Assert.True (adsObject.isKept);

		AdNetwork.hasAd = true;
		var later = new GameObject ();
		later.AddComponent<Ads> ();
		Wake (later);
		Assert.True (later.isDestroyed);
		ads.ShowInterstitialFirst ();
		Assert.Equal (1, AdNetwork.interstitialsShown);
	}

	[Fact]
	public void BannerStandsWhereAskedShowsOnceLoadedAndHides ()
	{
		Wake (adsObject);
		ads.ChangeBannerPosition (0);
		var bottom = AdNetwork.banner;
		ads.ChangeBannerPosition (1);
		Assert.Equal ((AdPosition.Bottom, AdPosition.Top), (bottom.position, AdNetwork.banner.position));
		Assert.True (AdNetwork.banner.visible);
		Assert.True (bottom.destroyed);
		ads.HideBanner ();
		Assert.False (AdNetwork.banner.visible);

		// visible is false, not the null of an untouched banner, so the failed banner was hidden;
		// Assert.False fails on null.
		AdNetwork.hasAd = false;
		ads.ChangeBannerPosition (0);
		Assert.False (AdNetwork.banner.visible);
	}

	[Fact]
	public void InterstitialFirstFallsBackToTheVideoAndLoadsTheNext ()
	{
		Wake (adsObject);
		// Each show loads the next one, so two shows in a row count 2.
		ads.ShowInterstitialFirst ();
		ads.ShowInterstitialFirst ();
		Assert.Equal (2, AdNetwork.interstitialsShown);

		// The third show uses the one loaded while ads still existed; its reload fails, so the
		// fourth plays the video.
		AdNetwork.hasAd = false;
		ads.ShowInterstitialFirst ();
		ads.ShowInterstitialFirst ();
		Assert.Equal ((3, "video"), (AdNetwork.interstitialsShown, string.Join (" ", Advertisement.shown)));

		// Nothing is loaded and no video is ready, so the fifth call shows nothing but loads one,
		// which the sixth shows, making 4.
		AdNetwork.hasAd = true;
		Advertisement.ready = false;
		ads.ShowInterstitialFirst ();
		ads.ShowInterstitialFirst ();
		Assert.Equal (4, AdNetwork.interstitialsShown);
	}

	[Fact]
	public void VideoFirstFallsBackToTheInterstitial ()
	{
		Wake (adsObject);
		ads.ShowVideoFirst ();
		Advertisement.ready = false;
		ads.ShowVideoFirst ();
		Assert.Equal ((1, "video"), (AdNetwork.interstitialsShown, string.Join (" ", Advertisement.shown)));
	}

	[Fact]
	public void BattleWaitsForTheTapThenStarts ()
	{
		Wake (adsObject, scene);
		Assert.Equal ((true, 0f, -80f), (gm.tapToStartPanel.activeSelf, Time.timeScale, gm.cfPanel.offsetMin.y));
		gm.TapToStart ();
		Assert.True (gm.controlFreak.activeSelf && gm.battleGUI.activeSelf && UFE.battleOn && Time.timeScale == 1);
		Assert.False (gm.tapToStartPanel.activeSelf || gm.pausePanel.activeSelf);
	}

	[Fact]
	public void NoAdsPurchaseLowersTheControlsAndSkipsInterstitials ()
	{
		// Buying cf_no_ads sets the controls' bottom offset to 0 and keeps the four paths below
		// free of interstitials.
		DBManager.bought.Add ("cf_no_ads");
		StartBattle ();
		Assert.Equal (new Vector2 (5, 0), gm.cfPanel.offsetMin);
		gm.GoToMenu ();
		gm.GoToMenuOnPause ();
		gm.EndGame ();
		gm.Restart ();
		Assert.Equal (0, AdNetwork.interstitialsShown);
	}

	[Fact]
	public void PauseStopsTimeUnlessAFighterIsDown ()
	{
		StartBattle ();
		gm.Pause ();
		Assert.Equal ((true, false, 0f), (gm.pausePanel.activeSelf, gm.controlFreak.activeSelf, Time.timeScale));
		gm.Resume ();
		Assert.Equal ((false, true, 1f), (gm.pausePanel.activeSelf, gm.controlFreak.activeSelf, Time.timeScale));

		// With a fighter at zero life, Pause leaves the pause panel hidden and time running.
		UFE.GetPlayer2 ().currentLifePoints = 0;
		gm.Pause ();
		Assert.Equal ((false, 1f), (gm.pausePanel.activeSelf, Time.timeScale));
	}

	[Theory]
	[InlineData (true, false, "you win", 1, 1000)]
	[InlineData (false, true, "you lose", 0, 0)]
	public void EndPanelShowsTheResult (bool won, bool story, string title, int roundWon, int coins)
	{
		// Funds start empty, so a win's 1000 coins come from this one EndPanel; a story loss adds
		// none and hides the restart button.
		StartBattle ();
		gm.EndPanel (won, "fighter", story);
		Assert.Equal ((false, 0f, !story, true), (gm.battleGUI.activeSelf, gm.controlFreak.GetComponent<CanvasGroup> ().alpha, gm.restartButton.activeSelf, gm.endpanel.activeSelf));
		Assert.Equal ((title, roundWon, coins), (gm.endTitleText.text, PlayerPrefs.GetInt ("RoundWon"), DBManager.funds.GetValueOrDefault ("coins")));
	}

	[Theory]
	[InlineData (ShowResult.Finished, "2000", 2000, 0)]
	[InlineData (ShowResult.Skipped, null, 1000, 1)]
	public void RewardedVideoWatchedToTheEndDoublesTheCoins (ShowResult end, string coinText, int coins, int interstitials)
	{
		// A finished video doubles 1000 to 2000, shows it and hides the double button, and EndGame
		// then shows no interstitial; a skipped one leaves coinText at a new Text's null, and
		// EndGame shows one.
		Advertisement.viewerEnds = end;
		StartBattle ();
		gm.EndPanel (true, "fighter", false);
		gm.DoubleMyCoin ();
		Assert.Equal ("rewardedVideo", Assert.Single (Advertisement.shown));
		Assert.Equal ((coinText, coins, coinText == null), (gm.coinText.text, DBManager.funds["coins"], gm.doubleCoinButton.activeSelf));
		gm.EndGame ();
		Assert.Equal (interstitials, AdNetwork.interstitialsShown);
	}

	[Theory]
	[InlineData (GameMode.StoryMode, true, null)]
	[InlineData (GameMode.StoryMode, false, "MenuRoom")]
	[InlineData (GameMode.VersusMode, true, "MenuRoom")]
	public void EndGameMovesTheStoryOnOrGoesToTheMenu (GameMode mode, bool won, string sceneAsked)
	{
		UFE.gameMode = mode;
		StartBattle ();
		gm.EndPanel (won, "fighter", mode == GameMode.StoryMode);
		// Setting the flag against the result shows whether EndGame rewrites it: on the way to the
		// menu it must match the result, while a story win leaves it as set and counts one more
		// battle won.
		UFE.player1WonLastBattle = !won;
		gm.EndGame ();
		var menu = sceneAsked != null;
		Assert.Equal ((true, false, menu ? 0 : 1), (gm.loadingPanel.activeSelf, UFE.battleOn, UFE.storyBattlesWon));
		Assert.Equal ((sceneAsked, menu ? 1 : 0, menu ? won : !won), (SceneManager.sceneAsked, AdNetwork.interstitialsShown, UFE.player1WonLastBattle));
	}

	[Fact]
	public void GoingToTheMenuShowsAnInterstitialFirst ()
	{
		StartBattle ();
		UFE.player1WonLastBattle = true;
		gm.GoToMenuOnPause ();
		Assert.True (UFE.GetPlayer1 ().isDestroyed && UFE.GetPlayer2 ().isDestroyed);
		Assert.Equal ((false, 0, "MenuRoom", 1), (UFE.player1WonLastBattle, PlayerPrefs.GetInt ("RoundWon"), SceneManager.sceneAsked, AdNetwork.interstitialsShown));
		// With the asked scene cleared and a new battle started, the next check proves that
		// GoToMenu itself ends the battle and asks for MenuRoom.
		SceneManager.sceneAsked = null;
		gm.TapToStart ();
		gm.GoToMenu ();
		Assert.Equal ((false, "MenuRoom", 2), (UFE.battleOn, SceneManager.sceneAsked, AdNetwork.interstitialsShown));
	}

	[Fact]
	public void RestartReloadsTheLevelAfterAnInterstitial ()
	{
		Application.loadedLevel = 3;
		StartBattle ();
		gm.Restart ();
		Assert.Equal ((false, true, 1, 3), (UFE.battleOn, gm.loadingPanel.activeSelf, AdNetwork.interstitialsShown, Application.levelAsked));
	}

	[Fact]
	public void TryAgainShowsItsPanel ()
	{
		gm.TryAgain ();
		Assert.True (gm.tryAgainPanel.activeSelf);
	}
}
