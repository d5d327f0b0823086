// Stand-in for the Google Mobile Ads plugin's API (GoogleMobileAds.Api). An ad service is not
// rebuilt: every request is filled with a blank ad, unless noFill is set; each load, show and hide
// prints an [ads] line naming the size and the request's extras (npa=1: non-personalised).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
	public static class MobileAds {
		// Set by a test: requests then get no ad.
		public static bool noFill;

		/// <summary>
		/// Empty here; the real call starts the ads SDK.
		/// </summary>
		public static void Initialize(string appId) {
		}
	}

	public class AdRequest {
		internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		internal string Describe() {
			string text = "";
			foreach(KeyValuePair<string, string> extra in extras) {
				text += " " + extra.Key + "=" + extra.Value;
			}
			return text;
		}

		public class Builder {
			readonly AdRequest request = new AdRequest();

			/// <summary>
			/// The device id is dropped, unlike the real builder, which marks the request for that
			/// test device.
			/// </summary>
			public Builder AddTestDevice(string deviceId) {
				return this;
			}

			public Builder AddExtra(string key, string value) {
				request.extras[key] = value;
				return this;
			}

			public AdRequest Build() {
				return request;
			}
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize("Banner");
		public static readonly AdSize IABBanner = new AdSize("IABBanner");

		readonly string name;

		AdSize(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public enum AdPosition {
		Top
	}

	public class BannerView {
		readonly AdSize size;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			size = adSize;
			this.position = position;
		}

		public void LoadAd(AdRequest request) {
			Console.WriteLine("[ads] banner " + size + (MobileAds.noFill ? " no fill" : " loaded") + " at " + position + request.Describe());
		}

		public void Show() {
			Console.WriteLine("[ads] banner " + size + " shown");
		}

		public void Hide() {
			Console.WriteLine("[ads] banner " + size + " hidden");
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class InterstitialAd {
		bool isLoaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId) {
		}

		/// <summary>
		/// The real ad loads in the background and raises its events later; here the event fires
		/// before LoadAd returns.
		/// </summary>
		public void LoadAd(AdRequest request) {
			if(MobileAds.noFill) {
				Console.WriteLine("[ads] interstitial no fill" + request.Describe());
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			} else {
				Console.WriteLine("[ads] interstitial loaded" + request.Describe());
				isLoaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded() {
			return isLoaded;
		}

		// The blank ad closes at once.
		public void Show() {
			isLoaded = false;
			Console.WriteLine("[ads] interstitial shown");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Console.WriteLine("[ads] interstitial closed");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() {
			isLoaded = false;
			Console.WriteLine("[ads] interstitial destroyed");
		}
	}
}
