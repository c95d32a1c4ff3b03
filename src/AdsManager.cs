/*
 * Runs interstitial and banner ads. init subscribes to the load, fail and close events, requests
 * the first interstitial and creates a hidden smart banner at the bottom of the screen. adsReady
 * becomes true only when an interstitial has loaded. After a close or a failed load, a coroutine
 * waits Config.interstitialReloadDelaySeconds and requests another. gameOverAds, started as a
 * coroutine, waits its delay, shows an interstitial when the game count is a multiple of
 * adsGameRatio and one is ready, then refreshes and shows the banner. init must run first because
 * it sets adsGameRatio.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdsManager : MonoBehaviour {
    public GameObject addsButton;
    ObscuredBool adsReady;
    ObscuredInt adsGameRatio;
    ObscuredInt lowerBannerId;
    GoogleMobileAdBanner banner;

    public void init()
    {
        adsReady = false;
        adsGameRatio = Config.adsGameRatio;
        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
        UM_AdManager.Init();
        UM_AdManager.LoadInterstitialAd();
        banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        if(banner!=null){
            // With ShowOnLoad off, a loaded banner stays hidden until showBanner is called.
            banner.ShowOnLoad = false;
            banner.OnLoadedAction += HandleOnBannerLoaded;
        }
    }

    public IEnumerator gameOverAds(int gameCounter, float delay)
    {
        yield return new WaitForSeconds(delay);
        checkToShowAd(gameCounter);
        refreshBanner();
        showBanner();
    }

    public void showBanner(){
        if (banner != null)
            banner.Show();
    }

    public void hideBanner(){
        if(banner!=null)
            banner.Hide();
    }

    public void refreshBanner(){
        if(banner!=null)
            banner.Refresh();
    }

    void HandleOnBannerLoaded(GoogleMobileAdBanner _banner)
    {
    }

    public void checkToShowAd(int gameCounter)
    {
        // Example with ratio 3: games 3, 6 and 9 qualify, but only if an interstitial has finished
        // loading.
        if (gameCounter % adsGameRatio == 0 && adsReady)
        {
            UM_AdManager.ShowInterstitialAd();
            // Cleared so a spent ad is not shown again; the close handler then starts loading the
            // next one.
            adsReady = false;
        }
    }

    public void removeAddsButton()
    {
        addsButton.SetActive(false);
    }

    IEnumerator retryLoadingAds()
    {
        yield return new WaitForSeconds(Config.interstitialReloadDelaySeconds);
        UM_AdManager.LoadInterstitialAd();
    }

    void HandleOnInterstitialClosed()
    {
        StartCoroutine(retryLoadingAds());
    }

    void HandleOnInterstitialLoadFail()
    {
        StartCoroutine(retryLoadingAds());
    }

    void HandleOnInterstitialLoaded()
    {
        adsReady = true;
    }
}
