/*
 * Copies localized strings from the static I18n fields onto the TextMeshPro labels of the
 * game-over, about, settings, rating, tutorial and pause panels. The values are read once per
 * updateTexts call, so labels change only when it is called again. The version label is set apart
 * through updateVersion, because its text comes from the caller and not from I18n.
 */
using UnityEngine;
using TMPro;

public class TextsManager : MonoBehaviour
{
    /// <summary>
    /// Game-over panel labels; the best, score and time-up headings come from the GameOverPanel
    /// strings.
    /// </summary>
    public TextMeshProUGUI textBest;
    public TextMeshProUGUI textScore;
    public TextMeshProUGUI GameOverPanel_Timeup;

    public TextMeshProUGUI textGameOverBestScore;
    public TextMeshProUGUI textGameOverScore;
    public TextMeshProUGUI textScoreNumber;

    /// <summary>
    /// About and settings panel labels, including the version label that only updateVersion writes.
    /// </summary>
    public TextMeshProUGUI AboutPanel_Title;
    public TextMeshProUGUI textDevelopBy;
    public TextMeshProUGUI originalIdeaFrom;
    public TextMeshProUGUI AboutPanel_Version;
    public TextMeshProUGUI textSettingsTitle;
    public TextMeshProUGUI SettingsPanel_language;
    public TextMeshProUGUI SettingsPanel_Restore;
    public TextMeshProUGUI SettingsPanel_Audio;
    public TextMeshProUGUI SettingsPanel_Help;
    public TextMeshProUGUI SettingsPanel_HowToPlay;

    /// <summary>
    /// Store and reset buttons; the remove-ads text comes from the Home strings, the other two from
    /// SettingsPanel.
    /// </summary>
    public TextMeshProUGUI textRemoveAds;
    public TextMeshProUGUI textResetGame;
    public TextMeshProUGUI textRestorePurchases;

    /// <summary>
    /// Rating panel labels, including the thank-you text shown after rating.
    /// </summary>
    public TextMeshProUGUI textRate;
    public TextMeshProUGUI textPleaseRateTitle;
    public TextMeshProUGUI textPleaseRate;
    public TextMeshProUGUI textTapStarsTip;
    public TextMeshProUGUI textThanksForRating;

    /// <summary>
    /// Tutorial title and its four tip labels.
    /// </summary>
    public TextMeshProUGUI textTutorialTitle;
    public TextMeshProUGUI textTurorialTipOne;
    public TextMeshProUGUI textTurorialTipTwo;
    public TextMeshProUGUI Tutorial_tipThree;
    public TextMeshProUGUI Tutorial_tipFour;


    public TextMeshProUGUI Pause_title;
    public TextMeshProUGUI Pause_text;




    /// <summary>
    /// Each label is assigned unconditionally in the listed order; a label left unassigned in the
    /// inspector makes the call throw at that point, so the labels after it keep their previous
    /// text.
    /// </summary>
    public void updateTexts()
    {
        this.textBest.text = I18n.GameOverPanel_Best;
        this.textScore.text = I18n.GameOverPanel_Score;
        this.GameOverPanel_Timeup.text = I18n.GameOverPanel_Timeup;

        this.AboutPanel_Title.text = I18n.AboutPanel_Title;
        this.textDevelopBy.text = I18n.AboutPanel_DevelopBy;

        this.textRemoveAds.text = I18n.Home_buttonRemoveAds;

        this.textResetGame.text = I18n.SettingsPanel_ResetGame;
        this.textRestorePurchases.text = I18n.SettingsPanel_RestorePurchases;

        this.textRate.text = I18n.RatePanel_Rate;
        this.textPleaseRateTitle.text = I18n.RatePanel_PleaseRateTitle;
        this.textPleaseRate.text = I18n.RatePanel_PleaseRate;
        this.textTapStarsTip.text = I18n.RatePanel_TapStarsTip;
        this.textSettingsTitle.text = I18n.SettingsPanel_SettingsTitle;
        this.SettingsPanel_language.text = I18n.SettingsPanel_language;
        this.SettingsPanel_Restore.text = I18n.SettingsPanel_Restore;
        this.SettingsPanel_Audio.text = I18n.SettingsPanel_Audio;
        this.SettingsPanel_Help.text = I18n.SettingsPanel_Help;
        this.SettingsPanel_HowToPlay.text = I18n.SettingsPanel_HowToPlay;

        this.originalIdeaFrom.text = I18n.AboutPanel_originalIdeaFrom;
        this.textThanksForRating.text =  I18n.RatePanel_ThanksForRating;
        this.textTutorialTitle.text = I18n.Tutorial_title;
        this.textTurorialTipOne.text = I18n.Tutorial_tipOne;
        this.textTurorialTipTwo.text = I18n.Tutorial_tipTwo;
        this.Tutorial_tipThree.text = I18n.Tutorial_tipThree;
        this.Tutorial_tipFour.text = I18n.Tutorial_tipFour;

        this.Pause_text.text = I18n.Pause_text;
        this.Pause_title.text = I18n.Pause_title;



    }

    /// <summary>
    /// The version string is shown exactly as given, without translation.
    /// </summary>
    public void updateVersion(string _v)
    {
        this.AboutPanel_Version.text = _v;
    }
}
