// Stand-in for the mobile plugins (ads, billing, game services, native popups, the device's
// advertising id): no store, ad network or device is reached. Each call is logged. Billing answers
// unpaid; only a test's own call to UM_InAppPurchaseManager.answerPaidForTests turns it paid.
// A native popup stays open until the person answers it (MNPopup.current.answer).
using System;
using System.Collections.Generic;
using UnityEngine;

static class MobilePlugins
{
    internal static void reset()
    {
        UM_AdManager.OnInterstitialLoaded = null;
        UM_AdManager.OnInterstitialLoadFail = null;
        UM_AdManager.OnInterstitialClosed = null;
        UM_InAppPurchaseManager.Client = new UM_BillingClient();
        UM_InAppPurchaseManager.paid = false;
        MNPopup.current = null;
    }
}

public class UM_GameServiceManager
{
    public static readonly UM_GameServiceManager instance = new UM_GameServiceManager();

    public void UnlockAchievement(string id) { Debug.Log("Game services: unlock achievement " + id); }
    public void IncrementAchievement(string id, float percent) { Debug.Log("Game services: achievement " + id + " at " + percent + "%"); }
}

public static class UM_AdManager
{
    public static Action OnInterstitialLoaded;
    public static Action OnInterstitialLoadFail;
    public static Action OnInterstitialClosed;

    public static void Init() { Debug.Log("Ads: init"); }

    public static void LoadInterstitialAd()
    {
        // Loading always succeeds at once and runs OnInterstitialLoaded inside this call;
        // OnInterstitialLoadFail is never raised here, whereas a real ad network answers later and
        // can fail.
        Debug.Log("Ads: interstitial loaded");
        if (OnInterstitialLoaded != null) OnInterstitialLoaded();
    }

    public static void ShowInterstitialAd()
    {
        // The ad closes within the same call, so OnInterstitialClosed runs before
        // ShowInterstitialAd returns.
        Debug.Log("Ads: interstitial shown and closed");
        if (OnInterstitialClosed != null) OnInterstitialClosed();
    }
}

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
    public bool ShowOnLoad = true;
    public Action<GoogleMobileAdBanner> OnLoadedAction;

    public void Show() { Debug.Log("Ads: banner shown"); }
    public void Hide() { Debug.Log("Ads: banner hidden"); }
    public void Refresh() { Debug.Log("Ads: banner refreshed"); }
}

public static class GoogleMobileAd
{
    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Debug.Log("Ads: banner created at " + anchor);
        return new GoogleMobileAdBanner();
    }
}

public class UM_BaseResult
{
    public bool IsSucceeded;
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_InAppProduct
{
    public string id;
    public bool IsPurchased;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_BillingClient
{
    public Action<UM_BillingConnectionResult> OnServiceConnected;
    public Action<UM_PurchaseResult> OnPurchaseFinished;
    public Action<UM_BaseResult> OnRestoreFinished;
    public bool IsConnected;

    public void Connect()
    {
        // Connecting always succeeds at once without reaching a store, and OnServiceConnected runs
        // before Connect returns.
        IsConnected = true;
        Debug.Log("Billing: connected");
        if (OnServiceConnected != null) OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true });
    }
}

public class UM_InAppPurchaseManager
{
    public static UM_BillingClient Client = new UM_BillingClient();
    public static readonly UM_InAppPurchaseManager instance = new UM_InAppPurchaseManager();
    internal static bool paid;

    /// <summary>
    /// Tests only: from now on purchases succeed and the ads removal is owned.
    /// </summary>
    public static void answerPaidForTests()
    {
        paid = true;
    }

    public static List<UM_InAppProduct> InAppProducts
    {
        get { return new List<UM_InAppProduct> { new UM_InAppProduct { id = "inapp_remove_ads", IsPurchased = paid } }; }
    }

    public void Purchase(string id)
    {
        Debug.Log("Billing: purchase " + id + (paid ? " paid" : " not paid"));
        if (Client.OnPurchaseFinished != null)
            Client.OnPurchaseFinished(new UM_PurchaseResult { isSuccess = paid, product = new UM_InAppProduct { id = id, IsPurchased = paid } });
    }

    public void RestorePurchases()
    {
        Debug.Log("Billing: restore " + (paid ? "found purchases" : "found nothing"));
        if (Client.OnRestoreFinished != null) Client.OnRestoreFinished(new UM_BaseResult { IsSucceeded = paid });
    }
}

public class IOSNativeSettings
{
    public static readonly IOSNativeSettings Instance = new IOSNativeSettings();
    public string AppleId = "000000000";
}

public enum MNDialogResult { RATED, REMIND, DECLINED, YES, NO }

/// <summary>
/// The native popup on screen, if any, until it is answered or another opens.
/// </summary>
public class MNPopup
{
    public static MNPopup current;
    public string title, message;
    public string[] choices;
    public Action<MNDialogResult> OnComplete;

    protected void open()
    {
        current = this;
        Debug.Log("Popup: " + title + ": " + message + (choices.Length > 0 ? " [" + string.Join(" / ", choices) + "]" : ""));
    }

    public void answer(MNDialogResult result)
    {
        current = null;
        Debug.Log("Popup answered " + result);
        if (OnComplete != null) OnComplete(result);
    }
}

public class MobileNativeMessage : MNPopup
{
    public MobileNativeMessage(string title, string message)
    {
        this.title = title;
        this.message = message;
        choices = new string[0];
        open();
    }
}

public class MobileNativeDialog : MNPopup
{
    public MobileNativeDialog(string title, string message, string yes, string no)
    {
        this.title = title;
        this.message = message;
        choices = new[] { "YES: " + yes, "NO: " + no };
        open();
    }
}

public class MobileNativeRateUs : MNPopup
{
    string appleId, androidUrl;

    public MobileNativeRateUs(string title, string message, string yes, string later, string no)
    {
        this.title = title;
        this.message = message;
        choices = new[] { "RATED: " + yes, "REMIND: " + later, "DECLINED: " + no };
        OnComplete += result => { if (result == MNDialogResult.RATED) Debug.Log("Store page opened: " + (Application.platform == RuntimePlatform.IPhonePlayer ? "apple id " + appleId : androidUrl)); };
    }

    public void SetAppleId(string id) { appleId = id; }
    public void SetAndroidAppUrl(string url) { androidUrl = url; }
    public void Start() { open(); }
}

public static class AN_GooglePlayUtilsProxy
{
    /// <summary>
    /// The device answers, as Android does, with the message OnAdvertisingIdLoaded "id|limitFlag"
    /// to the object named GooglePlayUtils. Settings: GAME_AD_ID (empty when unset) and
    /// GAME_AD_LIMIT (true or false).
    /// </summary>
    public static void GetAdvertisingId()
    {
        string id = Environment.GetEnvironmentVariable("GAME_AD_ID") ?? "";
        string limit = Environment.GetEnvironmentVariable("GAME_AD_LIMIT") ?? "false";
        GameObject.Find("GooglePlayUtils").SendMessage("OnAdvertisingIdLoaded", id + "|" + limit);
    }
}

namespace SA.Pattern
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        public static T Instance
        {
            get
            {
                foreach (var g in EngineLoop.all())
                    if (g.GetComponent<T>() != null) return g.GetComponent<T>();
                return new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }
    }
}

namespace SA.Common.Models
{
    public class GP_AdvertisingIdLoadResult
    {
        public bool IsSucceeded;
        public string id;
        public bool isLimitAdTrackingEnabled;

        public GP_AdvertisingIdLoadResult(bool isSucceeded)
        {
            IsSucceeded = isSucceeded;
        }
    }
}
