/*
 * Wraps the UM_InAppPurchaseManager client for the remove-ads product. init attaches the handlers
 * and then connects. On a successful connection, each product already marked purchased is
 * activated again. A finished purchase either activates its product or shows an error message and
 * raises purchaseErrorEvent. Activating "inapp_remove_ads" shows a message and raises
 * removeAdsEvent. Restore results are handled only on iPhone.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour {

    public delegate void NoParamsDelegator();
    public static event NoParamsDelegator removeAdsEvent;
    public static event NoParamsDelegator purchaseErrorEvent;

    /// <summary>
    /// The handlers are attached before Connect so the connection result reaches them. Calling init
    /// twice would attach each one twice.
    /// </summary>
    public void init()
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            UM_InAppPurchaseManager.Client.OnRestoreFinished += OnRestoreFinishedActionHandler;
        }

        UM_InAppPurchaseManager.Client.Connect();
    }

    /// <summary>
    /// Only picks a message: connection state is checked first, then whether the restore succeeded.
    /// Nothing is activated here.
    /// </summary>
    private void OnRestoreFinishedActionHandler(UM_BaseResult result)
    {
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            if (result.IsSucceeded)
            {
                new MobileNativeMessage(I18n.Purchase_purchaseRestoreTitle, I18n.Purchase_purchaseRestoreRestoredMsg);
            }
            else
            {
                new MobileNativeMessage(I18n.Purchase_purchaseRestoreTitle, I18n.Purchase_purchaseRestoreNothingMsg);
            }
        }
        else
        {
            new MobileNativeMessage(I18n.Purchase_purchaseRestoreTitle, I18n.Purchase_purchaseRestoreNotConnected);

        }
    }

    // Android bought the remove ads. Must activate in game.
    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // Runs on every successful connect, so a product bought earlier is reapplied each time.
        if(result.isSuccess)
        {
            foreach (UM_InAppProduct p in UM_InAppPurchaseManager.InAppProducts) {
                if (p.IsPurchased) activateProductById(p.id);
           }

        }
    }

    public void purchaseRemoveAds()
    {
        UM_InAppPurchaseManager.instance.Purchase("inapp_remove_ads");
    }

    public void restorePurchases()
    {
        UM_InAppPurchaseManager.instance.RestorePurchases();
    }

    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {

        // A null result gets the same message and event as a failed purchase.
        if(result == null) {
            new MobileNativeMessage(I18n.Purchase_purchaseErrorTitle, I18n.Purchase_purchaseErrorText);
            purchaseErrorEvent();
            return;
        }

        if(result.isSuccess)
        {
            activateProductById(result.product.id);
        } else
        {
            new MobileNativeMessage(I18n.Purchase_purchaseErrorTitle, I18n.Purchase_purchaseErrorText);
            purchaseErrorEvent();
        }

    }

    /// <summary>
    /// Product ids other than "inapp_remove_ads" are ignored.
    /// </summary>
    private void activateProductById(string productId)
    {
        switch (productId)
        {
            case "inapp_remove_ads":
                new MobileNativeMessage(I18n.RemoveAds_activateAdsRemovalTitle, I18n.RemoveAds_activateAdsRemovalText);
                removeAdsEvent();
                break;
            default:
                break;
        }
    }
}
