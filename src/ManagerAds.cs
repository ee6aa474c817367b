/*
 * Creates a bottom-centered smart banner at start. A static method shows an interstitial when one
 * is loaded and requests one otherwise.
 */
using UnityEngine;

public class ManagerAds : MonoBehaviour {

    public static ManagerAds managerAds;
    private string BannerDefault ="YOUR_ADMOB_DEFAULT_BANNER_ID";
	void Awake () {
        managerAds = this;
	}
	
	void Start () {

        AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
	}

    /// <summary>
    /// The first call only requests an ad. A later call shows the ad once it is ready and at once
    /// requests the next, so one stays loading.
    /// </summary>
    public static void ShowAdmobFull()
    {
        if (!AdMobAndroid.isInterstitalReady())
        {
            AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
        }
        else
        {
            AdMobAndroid.displayInterstital();
            AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
        }
    }
   
}
