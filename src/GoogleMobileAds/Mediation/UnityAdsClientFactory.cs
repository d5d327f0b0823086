namespace GoogleMobileAds.Mediation
{
    public class UnityAdsClientFactory
    {
        public static GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient
                UnityAdsInstance()
        {
#if UNITY_ANDROID
            return GoogleMobileAds.Android.Mediation.UnityAds.UnityAdsClient.Instance;
#else
            return GoogleMobileAds.iOS.Mediation.UnityAds.UnityAdsClient.Instance;
#endif
        }
    }
}
