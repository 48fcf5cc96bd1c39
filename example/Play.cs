// The start: does the engine's part for the battle scene, then presses the buttons named on the command line.
#:project ../src/Game.csproj
#:property Nullable=disable
using GoogleMobileAds.Api;
using SIS;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var adsObject = new GameObject ();
adsObject.AddComponent<Ads> ();
var scene = new GameObject ();
var gm = scene.AddComponent<GameManager> ();
// Each GameObject field of GameManager gets a fresh object, active only if its name ends in
// Button; the same list is scanned after each press to print which ones are up.
var parts = typeof (GameManager).GetFields ().Where (f => f.FieldType == typeof (GameObject)).ToList ();
foreach (var part in parts) {
	var o = new GameObject ();
	o.SetActive (part.Name.EndsWith ("Button"));
	part.SetValue (gm, o);
}
gm.pausePanel.AddComponent<DefaultPauseScreen> ();
gm.battleGUI.AddComponent<DefaultBattleGUI> ();
gm.controlFreak.AddComponent<CanvasGroup> ();
gm.cfPanel = new GameObject ().AddComponent<RectTransform> ();
gm.endTitleText = new GameObject ().AddComponent<Text> ();
gm.coinText = new GameObject ().AddComponent<Text> ();
gm.coinText.text = "1000";

// Both objects get Awake before either gets Start, as Unity orders them.
foreach (var message in new[] { "Awake", "Start" }) {
	adsObject.SendMessage (message);
	scene.SendMessage (message);
}

// win and lose stand for the fighting engine's end-of-battle call.
foreach (var press in args) {
	// Story mode is passed only when UFE.gameMode is StoryMode; nothing here sets it, so it keeps
	// the default VersusMode.
	if (press == "win" || press == "lose")
		gm.EndPanel (press == "win", "fighter", UFE.gameMode == GameMode.StoryMode);
	else {
		// Any other argument is sent as a method name to both objects; the stub skips a name
		// neither object has.
		scene.SendMessage (press);
		adsObject.SendMessage (press);
	}
	var up = parts.Where (p => ((GameObject)p.GetValue (gm)).activeSelf).Select (p => p.Name);
	Console.WriteLine ($"{press}: up=[{string.Join (" ", up)}] time={Time.timeScale} title='{gm.endTitleText.text}' coinText={gm.coinText.text}"
		+ $" coins={DBManager.funds.GetValueOrDefault ("coins")} scene={SceneManager.sceneAsked} level={Application.levelAsked}"
		+ $" interstitials={AdNetwork.interstitialsShown} videos=[{string.Join (" ", Advertisement.shown)}]");
}
