// Stand-in for the Google Mobile Ads plugin, not the plugin: ads are a service, so there is no network and no
// ad unit. An interstitial is loaded as soon as it is asked for, and Show prints that it was shown.
using System;

namespace GoogleMobileAds.Common
{
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			// Loaded at once here; the plugin loads asynchronously.
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Console.WriteLine("Interstitial ad shown");
			loaded = false;
		}
	}
}
