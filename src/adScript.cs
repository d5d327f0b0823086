/*
 * Runs AdMob interstitial and banner ads for the game. Start initializes the SDK, classifies the
 * screen as tablet or phone, and preloads one interstitial. Each time an interstitial is closed or
 * a show fails, it is destroyed and a new one is requested. After a one-second delay, the shared
 * manager then shows a thank-you or failure screen. A consent flag stored under the PlayerPrefs
 * key "gdpr" decides whether requests ask for non-personalized ads, and isAnimating keeps the
 * delayed loads from overlapping.
 */
using UnityEngine;
using System;
using System.Collections;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.UnityAds;

public class adScript : MonoBehaviour {
	
	private string bannerUnitId = "YOUR_BANNER_AD_UNIT_ID";
	private string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private string appId = "YOUR_ADMOB_APP_ID";
	
	private bool isBigScreen;
	private bool isAnimating;
	public bool isBannerLoaded;
	
	private InterstitialAd pageAd;
	private AdRequest request;
	private AdRequest bannerRequest;
	private BannerView bannerAd;
	
	// Use this for initialization
	void Start () {
		MobileAds.Initialize(appId);
		
		isBigScreen = IsTablet();
		
		LoadPageAd();
	}
	
	/// <summary>
	/// Takes the longer side in pixels, and anything under 800 counts as a phone. On Android or iOS
	/// it computes the diagonal in inches from Screen.dpi, e.g. 1920x1200 at 320 dpi gives 6 x 3.75
	/// inches and a diagonal of about 7.08, so true. Every other platform returns false.
	/// </summary>
	private bool IsTablet() {
		float longSide;
		
		if(Screen.width > Screen.height) {
			longSide = Screen.width;
		} else {
			longSide = Screen.height;
		}
		
		if(longSide < 800f) {
			return false;
		}
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			float widthInches = Screen.width / Screen.dpi;
			float heightInches = Screen.height / Screen.dpi;
			
			if(Mathf.Sqrt(Mathf.Pow(widthInches, 2f) + Mathf.Pow(heightInches, 2f)) >= 6.5f) {
				return true;
			}
		}
		
		return false;
	}
	
	public void Click_ShowAd() {
		// If nothing is loaded, the unloaded ad is destroyed, a fresh request starts and the
		// failure screen shows a second later.
		if(pageAd.IsLoaded()) {
			pageAd.Show();
		} else {
			Debug.Log("No ad found");
			pageAd.Destroy();
			LoadPageAd();
			
			// While a delayed screen load is already waiting, a second press only re-requests the
			// ad and starts no further load.
			if(!isAnimating) {
				StartCoroutine(WaitThenLoad(false));
			}
		}
	}
	
	/// <summary>
	/// The first call creates and loads the banner; later calls only show the existing banner again
	/// and never rebuild it.
	/// </summary>
	public void Click_ShowBanner() {
		if(!isBannerLoaded) {
			LoadBannerAd();
			isBannerLoaded = true;
		} else {
			HideBannerAd(false);
		}
	}
	
	private void LoadBannerAd() {
		// A stored value of 2 is what RemoveDataCollection writes on opt-out, and the "npa"="1"
		// extra asks for non-personalized ads.
		if(PlayerPrefs.GetInt("gdpr") == 2) {
			bannerRequest = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").AddExtra("npa", "1").Build();
		} else {
			bannerRequest = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").Build();
		}
		
		// Tablets get the larger IAB banner size (468x60), phones the standard 320x50, both at the
		// top of the screen.
		if(isBigScreen) {
			bannerAd = new BannerView(bannerUnitId, AdSize.IABBanner, AdPosition.Top);
		} else {
			bannerAd = new BannerView(bannerUnitId, AdSize.Banner, AdPosition.Top);
		}
		
		bannerAd.LoadAd(bannerRequest);
	}
	
	/// <summary>
	/// true hides and false shows; before a banner exists, this does nothing.
	/// </summary>
	public void HideBannerAd(bool isHide) {
		if(bannerAd != null) {
			if(isHide) {
				bannerAd.Hide();
			} else {
				bannerAd.Show();
			}
		}
	}
	
	private void LoadPageAd() {
		Debug.Log("Attempting to load Ad");
		
		// Creates a fresh interstitial and hooks the handlers each time, so callers destroy the
		// previous one before calling this.
		pageAd = new InterstitialAd(adUnitId);
		
		pageAd.OnAdLoaded += HandleOnAdLoaded;
		pageAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		pageAd.OnAdOpening += HandleOnAdOpening;
		pageAd.OnAdClosed += HandleOnAdClosed;
		pageAd.OnAdLeavingApplication += HandleOnAdLeavingApplication;
		
		if(PlayerPrefs.GetInt("gdpr") == 2) {
			request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").AddExtra("npa", "1").Build();
		} else {
			request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").Build();
		}
		
		pageAd.LoadAd(request);
	}
	
	/// <summary>
	/// Stores 2 with no consent for Unity Ads, or 1 with consent; only requests built afterwards
	/// read the new value.
	/// </summary>
	public void RemoveDataCollection(bool isOff) {
		if(isOff) {
			PlayerPrefs.SetInt("gdpr", 2);
			UnityAds.SetGDPRConsentMetaData(false);
		} else {
			PlayerPrefs.SetInt("gdpr", 1);
			UnityAds.SetGDPRConsentMetaData(true);
		}
	}
	
	public void HandleOnAdLoaded(object sender, EventArgs args) {
		Debug.Log(string.Format("Ad loaded: {0}", args.ToString()));
	}
	
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log(string.Format("Ad failed: {0}", args.Message));
	}
	
	public void HandleOnAdOpening(object sender, EventArgs args) {
	}
	
	/// <summary>
	/// The next interstitial is preloaded at once, then the success screen (level 5) follows.
	/// </summary>
	public void HandleOnAdClosed(object sender, EventArgs args) {
		pageAd.Destroy();
		LoadPageAd();
		
		if(!isAnimating) {
			StartCoroutine(WaitThenLoad(true));
		}
	}
	
	public void HandleOnAdLeavingApplication(object sender, EventArgs args) {
	}
	
	/// <summary>
	/// Sets isAnimating for its whole duration. After one second it asks the manager for level 5 on
	/// success or 6 on failure; both show a message and then load the menu. Without a manager,
	/// nothing loads.
	/// </summary>
	IEnumerator WaitThenLoad(bool didAdSuceed) {
		isAnimating = true;
		
		yield return new WaitForSeconds(1f);
		
		if(managerScript._managerInst != null) {
			if(didAdSuceed) {
				managerScript._managerInst.TCLoad(5);
			} else {
				managerScript._managerInst.TCLoad(6);
			}
		}
		
		isAnimating = false;
	}
}
