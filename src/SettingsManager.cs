/*
 * Applies a SettingsPersistence to the settings screen. setPersistence stores it and refreshes the
 * sound icons and language buttons, and later changes are written straight into that object.
 * toggleAllSound raises persistenceChangeEvent; setLocale and removeAds do not. Every other method
 * needs setPersistence to have been called first.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SettingsManager : MonoBehaviour {
    public delegate void NoParamsDelegator();
    public static event NoParamsDelegator persistenceChangeEvent;

    public Image soundOn;
    public Image soundOff;

    public Button englishButton;
    public Button spanishButton;
    public Button portugueseButton;
    public Button polishButton;

    public SettingsPersistence persistence;

   private void Awake()
   {   
      
   }

    public void setPersistence(SettingsPersistence _persistence)
    {
        persistence = _persistence;
        setIcons();
        setLangButtons();
    }

   public void setIcons()
    {
        soundOn.enabled = persistence.soundAll;
        soundOff.enabled = !persistence.soundAll;
    }

    /// <summary>
    /// All four buttons are re-enabled, then the current locale's button is disabled to mark it as
    /// selected. Example: "Spanish" disables only spanishButton, and any other locale leaves all
    /// four enabled.
    /// </summary>
    public void setLangButtons()
    {
        englishButton.interactable  = true;
        spanishButton.interactable  = true;
        portugueseButton.interactable  = true;
        polishButton.interactable = true;

        switch (persistence.locale)
        {
            case "English":
                englishButton.interactable  = false;
                break;
            case "Spanish":
                spanishButton.interactable  = false;
                break;
            case "Portuguese":
                portugueseButton.interactable  = false;
                break;
            case "Polish":
                polishButton.interactable  = false;
                break;
            default:
                englishButton.interactable  = true;
                spanishButton.interactable  = true;
                portugueseButton.interactable  = true;
                break;
        }
        
    }

    /// <summary>
    /// Returns the new state, after persistenceChangeEvent listeners have run.
    /// </summary>
    public bool toggleAllSound()
    {
        persistence.soundAll = !persistence.soundAll;
        setIcons();
        persistenceChangeEvent();
        return persistence.soundAll;
    }

    /// <summary>
    /// Only sets the flag; nothing is saved here.
    /// </summary>
    public void removeAds()
    {
        persistence.adsRemoved = true;
    }

    public bool getSoundAll()
    {
        return persistence.soundAll;
    }

    public string getLocale()
    {
        return persistence.locale;
    }

    public void setLocale(string locale = "English")
    {
        persistence.locale = locale;
        setLangButtons();
    }
}
