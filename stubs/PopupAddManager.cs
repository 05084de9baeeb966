// Stand-in for the ad service's interstitial manager: no ad is fetched; the request is only noted.
public class PopupAddManager {
	public static int interstitialRequests = 0;
	public static void CacheAdmobInterstitial() { interstitialRequests++; }
}
