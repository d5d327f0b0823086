namespace GoogleMobileAds.Mediation
{
    public class ChartboostClientFactory
    {
        public static GoogleMobileAds.Common.Mediation.Chartboost.IChartboostClient
                ChartboostInstance()
        {
#if UNITY_ANDROID
            return GoogleMobileAds.Android.Mediation.Chartboost.ChartboostClient.Instance;
#else
            return GoogleMobileAds.iOS.Mediation.Chartboost.ChartboostClient.Instance;
#endif
        }
    }
}
