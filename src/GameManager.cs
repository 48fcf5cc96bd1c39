/*
 * Drives the battle scene's panels, time scale and exit paths. Awake freezes time behind the
 * tap-to-start panel, and TapToStart or Resume unfreezes it. When a fight ends, EndPanel shows the
 * result, stores it in isWonGame and the "RoundWon" preference, and awards coins. EndGame and
 * Restart then read that state. GoToMenu, GoToMenuOnPause, EndGame and Restart shut the match down
 * through UFE and load a scene. Unless "cf_no_ads" was bought, they first show an interstitial;
 * EndGame and Restart also skip it once a rewarded video was watched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameManager : MonoBehaviour
{
	public static GameManager instance; 
	public GameObject tapToStartPanel;
	public GameObject pausePanel;
	public GameObject battleGUI;
	public GameObject controlFreak;
	public GameObject tryAgainPanel;
	public GameObject loadingPanel;
	public RectTransform cfPanel;
	public GameObject endpanel;
	public Text endTitleText;
	public GameObject restartButton;
	public GameObject doubleCoinButton;
	public Text coinText;

	/// <summary>
	/// Set only by EndPanel; EndGame reads it to choose the story-mode win path or the stored
	/// result.
	/// </summary>
	bool isWonGame;
	/// <summary>
	/// Set after a finished rewarded video; it suppresses the interstitial on the EndGame and
	/// Restart exits.
	/// </summary>
	bool watchedVideo;
	// Use this for initialization

	void Awake ()
	{
		instance = this;
		tapToStartPanel.SetActive (true);
		// The match stays frozen until TapToStart sets the time scale to 1.
		Time.timeScale = 0;

		if (SIS.DBManager.isPurchased ("cf_no_ads")) {
			// With no ads bought, the bottom offset goes to 0 and the x offset is kept.
			cfPanel.offsetMin = new Vector2 (cfPanel.offsetMin.x, 0);
		}
	}



	void Start ()
	{



	}

	public void Pause ()
	{	
		// The controls are hidden before the check, so they also disappear when pausing is
		// refused.
		controlFreak.SetActive (false);
		// Pausing is refused once either fighter has no life left, because the match is already
		// decided.
		if (UFE.GetPlayer1 ().currentLifePoints <= 0 || UFE.GetPlayer2 ().currentLifePoints <= 0)
			return;

		Time.timeScale = 0;
		pausePanel.SetActive (true);

	}

	public void Resume ()
	{
		controlFreak.SetActive (true);
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		tapToStartPanel.SetActive (false);
		battleGUI.SetActive (true);
	}

	public void TapToStart ()
	{
		controlFreak.SetActive (true);
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		tapToStartPanel.SetActive (false);
		battleGUI.SetActive (true);
		// Resume shows the same panels; this method also starts the match in UFE.
		UFE.StartGame ();
	}

	public void GoToMenu (){
		UFE.EndGame ();
		battleGUI.GetComponent<DefaultBattleGUI> ().OnHide ();
		pausePanel.GetComponent<DefaultPauseScreen> ().OnHide ();

		if (!SIS.DBManager.isPurchased ("cf_no_ads")) {
			Ads.GetInstance().ShowInterstitialFirst();
		}
		SceneManager.LoadScene ("MenuRoom");

	}


	public void GoToMenuOnPause ()
	{
		UFE.EndGame ();

		// Only this exit destroys both players' control scripts.
		Destroy (UFE.GetPlayer1ControlsScript ());
		Destroy (UFE.GetPlayer2ControlsScript ());

		battleGUI.GetComponent<DefaultBattleGUI> ().OnHide ();
		pausePanel.GetComponent<DefaultPauseScreen> ().OnHide ();

		// Leaving from the pause menu counts as a loss: the last-battle flag is cleared and
		// "RoundWon" is set to 0.
		UFE.player1WonLastBattle = false;
		PlayerPrefs.SetInt ("RoundWon", 0);

		if (!SIS.DBManager.isPurchased ("cf_no_ads")) {
			Ads.GetInstance().ShowInterstitialFirst();
		}
		SceneManager.LoadScene ("MenuRoom");
	}



	public void EndGame (){
		if (UFE.gameMode == GameMode.StoryMode) {
			loadingPanel.SetActive (true);

			if (isWonGame) {
				// A story-mode win goes on through UFE and leaves the loading panel showing; only
				// a loss returns to MenuRoom.
				UFE.WonStoryModeBattle ();
			} else {
				UFE.EndGame ();
				battleGUI.GetComponent<DefaultBattleGUI> ().OnHide ();
				pausePanel.GetComponent<DefaultPauseScreen> ().OnHide ();
				
				UFE.player1WonLastBattle = false;
				PlayerPrefs.SetInt ("RoundWon", 0);

				if (!SIS.DBManager.isPurchased ("cf_no_ads") && !watchedVideo) {
					Ads.GetInstance().ShowInterstitialFirst();
				}
				SceneManager.LoadScene ("MenuRoom");
			}
			
		} else {
			loadingPanel.SetActive (true);
			// Outside story mode, the result goes to UFE and to "RoundWon" (1 win, 0 loss) before
			// the menu loads.
			UFE.player1WonLastBattle = isWonGame;

			UFE.EndGame ();
			battleGUI.GetComponent<DefaultBattleGUI> ().OnHide ();
			pausePanel.GetComponent<DefaultPauseScreen> ().OnHide ();

			if (isWonGame) {
				PlayerPrefs.SetInt ("RoundWon", 1);
			} else {
				PlayerPrefs.SetInt ("RoundWon", 0);
			}

			if (!SIS.DBManager.isPurchased ("cf_no_ads") && !watchedVideo) {
				Ads.GetInstance().ShowInterstitialFirst();
			}
			SceneManager.LoadScene ("MenuRoom");
		}		

	}

	public void TryAgain ()
	{
		tryAgainPanel.SetActive (true);
	}

	public void EndPanel (bool isWon, string characterName, bool isStoryMode){
		battleGUI.GetComponent<DefaultBattleGUI> ().OnHide ();
		battleGUI.SetActive (false);
		
		// The controls get alpha 0, so they turn invisible but stay active.
		ShowControlFreak (0);
		if (isStoryMode) {
			restartButton.SetActive (false);
		} else {
			restartButton.SetActive (true);
		}
		
		if (isWon) {
			endTitleText.text = "you win";
			PlayerPrefs.SetInt ("RoundWon", 1);
			// A win awards 1000 coins; DoubleMyCoin can add another 1000.
			SIS.DBManager.IncreaseFunds("coins", 1000);
			isWonGame = true;
		} else {
			
			endTitleText.text = "you lose";
			PlayerPrefs.SetInt ("RoundWon", 0);
			isWonGame = false;
		}
		
		endpanel.SetActive (true);
	}

	public void Restart ()
	{	

		UFE.EndGame ();
		loadingPanel.SetActive (true);
		if (!SIS.DBManager.isPurchased ("cf_no_ads") && !watchedVideo) {
			Ads.GetInstance().ShowInterstitialFirst();
		}
		// Reloads the current scene, which starts a new match.
		Application.LoadLevel (Application.loadedLevel);
		
	}

	public void ShowControlFreak (float alpha) {
		controlFreak.GetComponent<CanvasGroup> ().alpha = alpha;
	}

	public void DoubleMyCoin () {
		if (Advertisement.IsReady()) {
			Advertisement.Show ("rewardedVideo", new ShowOptions {
				
				resultCallback = result => {
					// Only a finished video pays out: the 1000 from EndPanel plus 1000 here gives
					// the displayed 2000. The button is hidden so it can pay only once.
					if(result == ShowResult.Finished) {
						coinText.text = "2000";
						SIS.DBManager.IncreaseFunds("coins", 1000);
						doubleCoinButton.SetActive (false);
						watchedVideo = true;
					}
				}
			});
		}
	}
}
