/*
 * Wraps banner and interstitial ads in a single instance that survives scene loads, with Unity Ads
 * video as a fallback. Awake keeps the first instance and destroys later copies, but first has the
 * kept instance reload its interstitial. The interstitial is requested in Start and requested
 * again after each close, so a shown ad is replaced.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour
{
	public string adUnitIdBanner = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
	public string adUnitIdInterstitial = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";

	private BannerView bannerView;
	private InterstitialAd interstitial;

	/// <summary>
	/// Set by the first Awake and never cleared, so GetInstance returns null until an Ads object
	/// has woken.
	/// </summary>
	private static Ads _instance = null; 


	/// <summary>
	/// 0 places the banner at the bottom; any other value places it at the top.
	/// </summary>
	private int positionBanner;
	
	public static Ads GetInstance(){
		return _instance;
	}
	
	void Awake(){

		if (_instance != null)
		{
			// A duplicate arriving with a new scene refreshes the surviving instance's
			// interstitial before the duplicate is destroyed.
			_instance.ReloadAds();
		}

		
		if (_instance != null && _instance != this)
		//destroy duplicates
		{
			Destroy (this.gameObject); 
		} else {
			_instance = this; 
			DontDestroyOnLoad (this.gameObject);
		}
	}




	void Start(){
		RequestInterstitial ();
	}

	void ReloadAds(){
		interstitial.LoadAd (createAdRequest ());
	}

	public void ChangeBannerPosition (int pos){
		RequestBanner(pos);
	}

	public void ShowInterstitialFirst (){
		// The AdMob interstitial is preferred; the Unity Ads "video" placement is shown only when
		// no interstitial is loaded.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
		else {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ("video");	
			}
		}
		
		// A new request is made whenever no interstitial is loaded after the attempt, so the next
		// call has one ready.
		if (!(interstitial.IsLoaded ())) {
			interstitial.LoadAd(createAdRequest());
		}
	}

	public void ShowVideoFirst (){
		if (Advertisement.IsReady ()) {
			Advertisement.Show ("video");	
		}
		else {
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
			}
		}

		if (!(interstitial.IsLoaded ())) {
			interstitial.LoadAd(createAdRequest());
		}
	}


	public void HideBanner (){
		if (bannerView != null)
		{
			bannerView.Hide();
			// Unsubscribing keeps a load that is still in progress from calling HandleAdLoaded,
			// which would show the banner again.
			bannerView.OnAdLoaded -= HandleAdLoaded;
			bannerView.OnAdFailedToLoad -= HandleAdFailedToLoad;
		}
	}



	// Request banner
	private void RequestBanner(int position)
	{
		this.positionBanner = position;

		if (bannerView != null)
		{
			// The old view is destroyed and unhooked before the field is replaced, because the
			// handlers act on whichever view the field holds.
			bannerView.Destroy();
			bannerView.OnAdLoaded -= HandleAdLoaded;
			bannerView.OnAdFailedToLoad -= HandleAdFailedToLoad;
		}

		if (positionBanner == 0) {
			bannerView = new BannerView (adUnitIdBanner, AdSize.SmartBanner, AdPosition.Bottom);
		} else {
			bannerView = new BannerView (adUnitIdBanner, AdSize.SmartBanner, AdPosition.Top);
		}

		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.LoadAd(createAdRequest());

	}

	// Request interstitial
	private void RequestInterstitial()
	{
		if (interstitial != null)
		{
			interstitial.OnAdClosed -= HandleInterstitialClosed;
		}



		interstitial = new InterstitialAd(adUnitIdInterstitial);
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.LoadAd(createAdRequest());

	}

	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
		.Build();
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		bannerView.Show();
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		bannerView.Hide();
	}

	#endregion

	#region Interstitial callback handlers

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		// Requesting a new ad on close replaces the one just shown.
		interstitial.LoadAd(createAdRequest());
	}

	#endregion

}
