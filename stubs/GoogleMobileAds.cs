// Stand-in for Google Mobile Ads: AdNetwork says whether there is an ad and what was shown.
using System;

namespace GoogleMobileAds.Api
{
	public static class AdNetwork
	{
		public static bool hasAd = true;
		public static int interstitialsShown;
		public static BannerView banner;
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public enum AdSize { SmartBanner }

	public enum AdPosition { Top, Bottom }

	public class AdFailedToLoadEventArgs : EventArgs {}

	public class BannerView
	{
		public AdPosition position;
		public bool? visible;
		public bool destroyed;
		public event EventHandler OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView (string adUnitId, AdSize adSize, AdPosition adPosition)
		{
			position = adPosition;
			AdNetwork.banner = this;
		}

		/// <summary>
		/// Raises the load event before returning; the real SDK loads asynchronously.
		/// </summary>
		public void LoadAd (AdRequest request)
		{
			if (AdNetwork.hasAd)
				OnAdLoaded?.Invoke (this, EventArgs.Empty);
			else
				OnAdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs ());
		}

		public void Show () { visible = true; }

		public void Hide () { visible = false; }

		public void Destroy () { destroyed = true; }
	}

	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler OnAdClosed;

		public InterstitialAd (string adUnitId) {}

		public void LoadAd (AdRequest request) { loaded = AdNetwork.hasAd; }

		public bool IsLoaded () { return loaded; }

		/// <summary>
		/// Closes at once here; the real SDK waits for the viewer.
		/// </summary>
		public void Show ()
		{
			loaded = false;
			AdNetwork.interstitialsShown++;
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
