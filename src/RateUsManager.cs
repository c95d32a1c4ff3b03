/*
 * Drives the rate-us panel. The stars set currentValue and shade themselves. rateAction either
 * opens the native rating popup, when the value reaches Config.minimumStarsToRate, or goes
 * straight to the thanks panel; APPRatedEvent is raised either way. reset builds a new popup and
 * returns to the rating panel with every star dimmed and the rate button disabled. The popup's
 * result shows thanks on a rating and resets on remind or decline.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class RateUsManager : MonoBehaviour {
    public delegate void NoParamsDelegator();
    public static event NoParamsDelegator APPRatedEvent;

    public Button[] stars;
    public GameManager gameManager;
    public GameObject panelRating;
    public GameObject panelThanks;
    public Button rateButton;

    private MobileNativeRateUs ratePopUp;
    private ObscuredInt currentValue = 5;

    public void init() {
        reset();
    }

    public void reset()
    {
        // A new popup object is built on every reset, and OnRatePopUpClose is attached to that new
        // object.
        ratePopUp = new MobileNativeRateUs (I18n.RatePanel_PopupTitle, I18n.RatePanel_PopupText, I18n.RatePanel_PopupYes, I18n.RatePanel_PopupLater, I18n.RatePanel_PopupNo);
        ratePopUp.SetAppleId (IOSNativeSettings.Instance.AppleId);
        ratePopUp.SetAndroidAppUrl (Config.googlePlayAPPURL);
        ratePopUp.OnComplete += OnRatePopUpClose;
        panelThanks.SetActive(false);
        panelRating.SetActive(true);
        // -1 dims every star. starHovered also enables the rate button, which is why the next line
        // disables it again.
        starHovered(-1);
        rateButton.interactable = false;
    }

    /// <summary>
    /// Example: starValue 3 with five stars leaves stars 0 to 2 at full alpha and stars 3 and 4 at
    /// 0.5 alpha.
    /// </summary>
    public void starHovered(int starValue, bool tapped = false)
    {
        currentValue = starValue;

        for(int i = 0; i < stars.Length; i++)
        {
            ColorBlock cbX = stars[i].colors;
            Color normalColorX = cbX.normalColor;
            if (i < starValue)
            {
                normalColorX.a = 1;
            }
            else
            {
                normalColorX.a = 0.5f;
            }
            cbX.normalColor = normalColorX;
            stars[i].colors = cbX;
        }
        rateButton.interactable = true;
    }

    private void rate(int value)
    {
        if (value >= Config.minimumStarsToRate)
            ratePopUp.Start ();
        else
            showThanks();
        APPRatedEvent();
        
    }

    public void rateAction()
    {
        rate(currentValue);
    }

    public void goBackAction()
    {
        gameManager.homeButtonAction();
        reset();
    }

    public void showThanks()
    {
        rateButton.interactable = false;
        panelThanks.SetActive(true);
        panelRating.SetActive(false);
    }

    void OnRatePopUpClose (MNDialogResult result) {
            switch(result) {
            case MNDialogResult.RATED:
                showThanks();
                break;
            case MNDialogResult.REMIND:
                reset();
                break;
            case MNDialogResult.DECLINED:
                reset();
                break;

        }
    }
}
