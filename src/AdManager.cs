/*
 * Keeps an interstitial ad loaded across scene loads: the first instance becomes the shared one,
 * and CallAds shows a loaded ad and then requests the next one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour {

	public static AdManager instence;
	public string InterstitialId;
	InterstitialAd interstitial;

	void Awake () 
	{
		if (instence == null) 
		{
			instence = this;
		}
		DontDestroyOnLoad (gameObject);
		RequestInterstitial ();
	}

	void RequestInterstitial ()
	{
		interstitial = new InterstitialAd (InterstitialId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void CallAds ()
	{
		if (interstitial.IsLoaded ()) 
		{
			interstitial.Show ();
		}
		RequestInterstitial ();
	}
}
