// Stand-in for the Google Mobile Ads mediation adapters for Unity Ads and Chartboost: the
// mediation API, the common client interfaces and the Android clients. The Unity Ads client prints
// the consent it is given.
using System;

namespace GoogleMobileAds.Api.Mediation.UnityAds {
	public static class UnityAds {
		public static void SetGDPRConsentMetaData(bool consent) {
			GoogleMobileAds.Mediation.UnityAdsClientFactory.UnityAdsInstance().SetGDPRConsentMetaData(consent);
		}
	}
}

namespace GoogleMobileAds.Common.Mediation.UnityAds {
	public interface IUnityAdsClient {
		void SetGDPRConsentMetaData(bool consent);
	}
}

namespace GoogleMobileAds.Common.Mediation.Chartboost {
	public interface IChartboostClient {
	}
}

namespace GoogleMobileAds.Android.Mediation.UnityAds {
	public class UnityAdsClient : GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient {
		public static readonly UnityAdsClient Instance = new UnityAdsClient();

		public void SetGDPRConsentMetaData(bool consent) {
			Console.WriteLine("[ads] unity ads consent " + consent.ToString().ToLower());
		}
	}
}

namespace GoogleMobileAds.Android.Mediation.Chartboost {
	public class ChartboostClient : GoogleMobileAds.Common.Mediation.Chartboost.IChartboostClient {
		public static readonly ChartboostClient Instance = new ChartboostClient();
	}
}
