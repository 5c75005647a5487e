using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Kept across scenes like AnalyticsManager. Asks the Google Mobile Ads SDK for a banner and an
/// interstitial at start.
/// </summary>
public class GoogleMobileAdsImplement : MonoBehaviour {

	public static GoogleMobileAdsImplement Instance;

	BannerView Banner;
	InterstitialAd Interstitial;

	void Awake () {
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start () {
		Banner = new BannerView();
		Banner.OnAdFailedToLoad += HandleAdFailedToLoad;
		Banner.LoadAd();

		Interstitial = new InterstitialAd();
		Interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
		Interstitial.LoadAd();
	}

	public void HideBanner()
	{
		Banner.Hide();
	}

	public void ShowBanner()
	{
		Banner.Show();
	}

	public void ShowInterstitial()
	{
		if (Interstitial.IsLoaded())
		{
			Interstitial.Show();
		}
		else
		{
			Interstitial.LoadAd();
		}
	}

	void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("Ad failed to load: " + args.Message);
	}
}
