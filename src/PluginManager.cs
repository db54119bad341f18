using System;
using GoogleMobileAds.Api;
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;

/// <summary>
/// Persistent ad controller. One shared instance survives scene loads and runs a timed interstitial
/// cycle across Google Mobile Ads and Chartboost.
/// </summary>
public class PluginManager : MonoBehaviour {

	public BannerView bannerView;
	public InterstitialAd interstitial;

	String zoneid;
	int adCount=1;

	public static PluginManager instance = null;

	void Awake()
	{		
		// The first instance becomes the shared one and is kept across scene loads, so the ad
		// timer and the Chartboost subscriptions outlive the splash and menu scenes. Any later
		// copy is destroyed.
		if(instance == null) 
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);	
		}
		else 
		{
			Destroy(this.gameObject);
			return;
		}		
		RequestBanner ();

	}

	// Use this for initialization
	void Start () {
		// Each Chartboost location with nothing ready is cached now, so the hasInterstitial checks
		// in the show methods can find an ad later.
		RequestInterstitial ();
			if (!Chartboost.hasInterstitial (CBLocation.Default)) {
				Chartboost.cacheInterstitial (CBLocation.Default);
			}
			
			if (!Chartboost.hasInterstitial (CBLocation.GameScreen)) {
				Chartboost.cacheInterstitial (CBLocation.GameScreen);
			}
			
			if (!Chartboost.hasInterstitial (CBLocation.HomeScreen)) {
				Chartboost.cacheInterstitial (CBLocation.HomeScreen);
			}
										
			// The first timed ad fires 15 seconds after start. From then on, showInterstitial
			// reschedules itself.
			Invoke("showInterstitial",15.0f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void RequestBanner()
	{
		string adUnitId="YOUR_BANNER_AD_UNIT_ID";
		// Create a banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}


	/// <summary>
	/// Each call builds a new InterstitialAd and starts loading it. IsLoaded stays false until that
	/// load finishes.
	/// </summary>
	public void RequestInterstitial()
	{
		string adUnitId="YOUR_INTERSTITIAL_AD_UNIT_ID";
		// Initialize an InterstitialAd.

		interstitial = new InterstitialAd(adUnitId);

		AdRequest request = new AdRequest.Builder().Build();
				
			// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

	/// <summary>
	/// Timed entry point. Whatever branch runs, the method always schedules its next call at the
	/// end.
	/// </summary>
	void showInterstitial()
	{
		if(adCount==1)
		{
			adCount=2;
			if(interstitial.IsLoaded())
			{
				interstitial.Show();
				RequestInterstitial ();
			}
				else
				{
					Debug.Log("Add not shown");
				if(Chartboost.hasInterstitial(CBLocation.Default))
					{
						Chartboost.showInterstitial(CBLocation.Default);
					}
				}
		}
		else if(adCount==2)
			{
				adCount=1;
				if (Chartboost.hasInterstitial(CBLocation.Default))
				{
					Chartboost.showInterstitial(CBLocation.Default);
				}
			}
			else
			{
				if(interstitial.IsLoaded())
				{
						interstitial.Show();
				}
			}
		// Re-arming here keeps the cycle going every 180 seconds, e.g. calls at 15 s, 195 s and
		// 375 s after start.
		Invoke("showInterstitial",180.0f);
	}

	void hideBanner()
	{
		bannerView.Hide();
	}

	void showBanner()
	{
		bannerView.Show();
	}

	public void ShowUnityads()
	{
		Advertisement.Show();
	}

	/// <summary>
	/// Shows from GameScreen or HomeScreen and recaches the other location, so the two alternate
	/// between calls. When neither is ready, nothing is shown and both are requested for the next
	/// call.
	/// </summary>
	public void ShowVideoAd()
	{
		if(Chartboost.hasInterstitial(CBLocation.GameScreen))
		{
			Chartboost.showInterstitial (CBLocation.GameScreen);
			Chartboost.cacheInterstitial (CBLocation.HomeScreen);
		}
		else 
			if(Chartboost.hasInterstitial(CBLocation.HomeScreen))
		{
			Chartboost.showInterstitial (CBLocation.HomeScreen);
			Chartboost.cacheInterstitial (CBLocation.GameScreen);
		}
		else
		{
					Chartboost.cacheInterstitial(CBLocation.HomeScreen);
				Chartboost.cacheInterstitial (CBLocation.GameScreen);
		}

	}

	public void ShowChartboostAd()
	{
		if(Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
	}
	
	/// <summary>
	/// Handlers are added here and removed in OnDisable, so each stays attached once per enable and
	/// events are not logged twice after a disable and re-enable.
	/// </summary>
	private void OnEnable()
	{
		
		
		SetupDelegates();
	}
	
	// Use this to unregister delegates when the object is disabled
	private void OnDisable()
	{
		// This list must mirror SetupDelegates. A handler left out here stays attached to the
		// static Chartboost events after this object is disabled.
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.willDisplayVideo -= willDisplayVideo;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
	}
	
	private void SetupDelegates()
	{
		// Called when an interstitial has failed to load
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		
		// Called when an interstitial has been dismissed
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		
		// Called when an interstitial has been closed
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		
		// Called when an interstitial has been clicked
		Chartboost.didClickInterstitial += didClickInterstitial;
		
		// Called when an interstitial has been cached
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		
		// Called when an interstitial has been shown to the user
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		
		// Called when a rewarded video will be shown
		Chartboost.willDisplayVideo += willDisplayVideo;
		
		// Called when a rewarded video has failed to load
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		
		// Called when a rewarded video has been dismissed
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		
		// Called when a rewarded video has been closed
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		
		// Called when a rewarded video has been clicked
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		
		// Called when a rewarded video has been successfully cached
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		
		// Called before a rewarded video is shown to the user to allow for programmatic
		// rejection of the impression
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		
		// Called when a rewarded video has been viewed and the user should be rewarded
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		
		// Called when a rewarded video has been shown to the user
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
	}
	
	// Called when an interstitial has failed to load
	private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		// These handlers only log. None changes ad state or retries a failed load.
		Debug.Log(String.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	// Called when an interstitial has been dismissed
	private void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
	}
	
	// Called when an interstitial has been closed
	private void didCloseInterstitial(CBLocation location)
	{
		Debug.Log("didCloseInterstitial: " + location);
	}
	
	// Called when an interstitial has been clicked
	private void didClickInterstitial(CBLocation location)
	{
		Debug.Log("didClickInterstitial: " + location);
	}
	
	// Called when an interstitial has been cached
	private void didCacheInterstitial(CBLocation location)
	{
		Debug.Log("didCacheInterstitial: " + location);
	}
	
	// Called when an interstitial has been shown to the user
	private void didDisplayInterstitial(CBLocation location)
	{
		Debug.Log("didDisplayInterstitial: " + location);
	}
	
	// Called when a rewarded video has failed to load
	private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		Debug.Log(String.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}
	
	// Called when a rewarded video has been dismissed
	private void didDismissRewardedVideo(CBLocation location)
	{		
		Debug.Log("didDismissRewardedVideo: " + location);
	}
	
	// Called when a rewarded video has been closed
	private void didCloseRewardedVideo(CBLocation location)
	{		
		Debug.Log("didCloseRewardedVideo: " + location);
	}
	
	// Called when a rewarded video has been clicked
	private void didClickRewardedVideo(CBLocation location)
	{
		Debug.Log("didClickRewardedVideo: " + location);
	}
	
	// Called when a rewarded video has been successfully cached
	private void didCacheRewardedVideo(CBLocation location)
	{
		Debug.Log("didCacheRewardedVideo: " + location);
	}
	
	// Called before a rewarded video is shown to the user to allow for programmatic
	// rejection of the impression
	private bool shouldDisplayRewardedVideo(CBLocation location)
	{
		Debug.Log("shouldDisplayRewardedVideo: " + location);
		// Returning true lets every rewarded video impression go ahead. Returning false would
		// reject it.
		return true;
	}
	
	// Called when a rewarded video has been viewed and the user should be rewarded
	private void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		// The reward is only logged here. Nothing is added to the player's earnings.
		Debug.Log(String.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
	}
	
	// Called when a rewarded video has been shown to the user
	private void didDisplayRewardedVideo(CBLocation location)
	{
		Debug.Log("didDisplayRewardedVideo: " + location);
	}
	
	// Called when a rewarded video will be shown
	private void willDisplayVideo(CBLocation location)
	{
		Debug.Log("willDisplayVideo: " + location);
	}
}
