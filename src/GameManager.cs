/*
 * Starts the game once the scene runs. It first subscribes to the static events raised by boxes,
 * the progress bar, settings, purchases and rating, then loads saved data, applies locale and
 * sound, initializes the managers and opens the menu. Buttons wired to its public actions move
 * between panels through Transitioner and PanelsManager. A round runs from startGame until pause,
 * home or the time-up event stops it. Counters and flags live in the GamePersistence taken at
 * Start and are written out with PersistenceManager.saveData.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The start of the game. Joins the managers, answers the buttons and handles the static events the
/// other scripts raise.
/// </summary>
public class GameManager : MonoBehaviour
{
    public PanelsManager panelsManager;
    public SetManager setManager;
    public BoxManager boxManager;
    public AudioManager audioManager;
    public ScoreManager scoreManager;
    public ProgressBarManager progressBarManager;
    public SpriteProvider spriteProvider;
    public SettingsManager settingsManager;
    public TextsManager textsManager;
    public RateUsManager rateUsManager;
    public PurchaseManager purchaseManager;
    public AdsManager adsManager;
    public Transitioner transitioner;
    public TutorialManager tutorialManager;
    public TextFader textFaderPrefab;

    /// <summary>
    /// Taken from PersistenceManager in Start, after loading, and null until then. Button actions
    /// and event handlers read and change helpDisplayed, gameRated and the counters on it.
    /// </summary>
    private GamePersistence gamePersistence;

    void Start()
    {
        // Handlers come first: the billing connection may already report an owned ads removal.
        Box.boxCompletedEvent += onBoxCompleted;
        Box.addedToBoxEvent += onAddedToBox;
        ProgressBarManager.timeUpEvent += onTimeUp;
        ProgressBarManager.comboEvent += onCombo;
        ProgressBarManager.superComboEvent += onSuperCombo;
        SettingsManager.persistenceChangeEvent += onPersistenceChange;
        PurchaseManager.removeAdsEvent += onRemoveAds;
        PurchaseManager.purchaseErrorEvent += onPurchaseError;
        RateUsManager.APPRatedEvent += onAPPRated;

        // Crypto keys are applied before the load so that saved values read back. Randomizing
        // follows the load, and the persistence objects are fetched only after that.
        PersistenceManager.applyCryptoKeys();
        PersistenceManager.loadData();
        PersistenceManager.randomizeCriticalCryptoKeys();
        gamePersistence = PersistenceManager.getGamePersistence();
        settingsManager.setPersistence(PersistenceManager.getSettingsPersistence());
        scoreManager.setPersistence(PersistenceManager.getScorePersistence());

        // The saved locale passes through I18n.getInitialLocale; applyLocale then stores the
        // result and refreshes the texts.
        applyLocale(I18n.getInitialLocale(settingsManager.getLocale()));
        textsManager.updateVersion(Application.version);
        audioManager.toggleAllSound(settingsManager.getSoundAll());

        setManager.initialize();
        rateUsManager.init();
        purchaseManager.init();
        // When ads are already removed, AdsManager is never initialized and only its button is
        // taken away.
        if (settingsManager.persistence.adsRemoved)
            adsManager.removeAddsButton();
        else
            adsManager.init();

        panelsManager.menuState();
        audioManager.playMenuMusic();
    }

    /// <summary>
    /// The events are static and outlive this object, so each handler is removed here; otherwise a
    /// destroyed manager would still be called.
    /// </summary>
    void OnDestroy()
    {
        Box.boxCompletedEvent -= onBoxCompleted;
        Box.addedToBoxEvent -= onAddedToBox;
        ProgressBarManager.timeUpEvent -= onTimeUp;
        ProgressBarManager.comboEvent -= onCombo;
        ProgressBarManager.superComboEvent -= onSuperCombo;
        SettingsManager.persistenceChangeEvent -= onPersistenceChange;
        PurchaseManager.removeAdsEvent -= onRemoveAds;
        PurchaseManager.purchaseErrorEvent -= onPurchaseError;
        RateUsManager.APPRatedEvent -= onAPPRated;
    }

    // ************  BUTTONS  ****************

    /// <summary>
    /// The tutorial runs first until it has been shown once.
    /// </summary>
    public void playButtonAction()
    {
        if (gamePersistence.helpDisplayed)
            transitioner.transitionStart(startGame);
        else
            howToPlayButtonAction();
    }

    public void howToPlayButtonAction()
    {
        transitioner.transitionStart(startTutorial);
    }

    public void tutorialOkButtonAction()
    {
        tutorialManager.close();
        // The flag is saved before playButtonAction is called, so its check now takes the
        // startGame branch.
        gamePersistence.helpDisplayed = true;
        PersistenceManager.saveData();
        playButtonAction();
    }

    public void pauseButtonAction()
    {
        // stopRound halts the sets, the bar and the melody, and resumeButtonAction restarts the
        // sets and the bar after the panel closes.
        stopRound();
        panelsManager.pauseState();
    }

    public void resumeButtonAction()
    {
        panelsManager.pauseOffState();
        setManager.play();
        progressBarManager.play();
    }

    public void homeButtonAction()
    {
        stopRound();
        panelsManager.menuState();
        audioManager.playMenuMusic();
    }

    public void settingsButtonAction()
    {
        panelsManager.settingsPanelState();
    }

    public void aboutButtonAction()
    {
        panelsManager.aboutState();
    }

    public void closeButtonAction()
    {
        panelsManager.menuState();
    }

    public void languageButtonAction(string locale)
    {
        applyLocale(locale);
        rateUsManager.reset();
        // The new locale is saved at once rather than waiting for the next save.
        PersistenceManager.saveData();
    }

    void applyLocale(string locale)
    {
        I18n.setLocale(locale);
        settingsManager.setLocale(locale);
        textsManager.updateTexts();
    }

    public void resetButtonAction()
    {
        MobileNativeDialog dialog = new MobileNativeDialog(I18n.SettingsPanel_resetGameScoresTitle, I18n.SettingsPanel_resetGameScoresQuestion, I18n.Generic_Yes, I18n.Generic_No);
        dialog.OnComplete += onResetDialogClose;
    }

    void onResetDialogClose(MNDialogResult result)
    {
        // The dialog answers later through OnComplete. Only YES clears the scores in both the game
        // and the score persistence, then saves, refreshes the game-over values and shows a
        // confirmation message.
        if (result != MNDialogResult.YES) return;
        gamePersistence.resetScores();
        PersistenceManager.getScorePersistence().resetScores();
        PersistenceManager.saveData();
        scoreManager.updateGameOverValues();
        new MobileNativeMessage(I18n.SettingsPanel_resetGameScoresCompletedTitle, I18n.SettingsPanel_resetGameScoresCompletedText);
    }

    // ************  ROUND  ****************

    void startGame()
    {
        panelsManager.gameState();
        audioManager.pauseMenuMusic();
        audioManager.playMelody();
        adsManager.hideBanner();
        // Everything is reset before the boxes and sets are filled. Each set then takes three
        // values drawn from the set manager's stack, and only after that do the sets and the bar
        // start.
        scoreManager.reset();
        progressBarManager.reset();
        spriteProvider.reset();
        setManager.resetSelectedItems();
        setManager.resetToDefault();
        boxManager.initBoxes();
        foreach (Set set in setManager.sets)
        {
            set.setValues(setManager.getRandomValueFromStack(), setManager.getRandomValueFromStack(), setManager.getRandomValueFromStack());
        }
        setManager.play();
        progressBarManager.play();
    }

    /// <summary>
    /// Sets and bar stand still until the tutorial's OK.
    /// </summary>
    void startTutorial()
    {
        setManager.resetToDefault();
        setManager.setTutorialState();
        boxManager.setTutorialState();
        tutorialManager.init();
        panelsManager.tutorialState();
    }

    void stopRound()
    {
        setManager.stop();
        progressBarManager.stop();
        audioManager.pauseMelody();
    }

    void showText(string text)
    {
        // Each call makes a new copy of the inactive prefab, and init places it on the game panel
        // with the given text.
        TextFader fader = Instantiate(textFaderPrefab);
        fader.init(panelsManager.gamePanel.transform, text);
    }

    // ************  EVENTS  ****************

    void onAddedToBox(int count)
    {
        // While the tutorial is open, putting items in a box shows its OK button instead of giving
        // time. During a round, the bar's time reward runs as a coroutine with the count.
        if (tutorialManager.isOpen())
            tutorialManager.showTutorialButtonAndStopAnimation();
        else
            StartCoroutine(progressBarManager.timeReward(count));
    }

    void onCombo()
    {
        audioManager.playNormalCombo();
        gamePersistence.combos++;
        showText(I18n.Combo_simpleComboText);
    }

    void onSuperCombo()
    {
        audioManager.playBigCombo();
        gamePersistence.superCombos++;
        showText(I18n.Combo_superComboText);
    }

    void onBoxCompleted(ObscuredInt currentLevel, GameObject boxObject)
    {
        // The score rises first, so the bar speed and the sprite level are both set from the new
        // score.
        scoreManager.increaseScore();
        progressBarManager.speedUP(scoreManager.score);
        setManager.speedUp();
        spriteProvider.setLevel(scoreManager.score);
    }

    void onTimeUp()
    {
        stopRound();
        audioManager.playGameOver();
        // Games played rises before saving and before the rate check. After the third game
        // gamesPlayed is 3, and 3 % 3 is 0, so a game that is not yet rated shows the rate panel,
        // which opens over the game over panel.
        gamePersistence.gamesPlayed++;
        scoreManager.updateGameOverValues();
        PersistenceManager.saveData();

        // The score is checked against fixed targets, while games and combos pass their lifetime
        // totals.
        AchievementChecker.checkNonIncremental(Config.scoreAchievements, scoreManager.score);
        AchievementChecker.checkIncremental(Config.gamesPlayedAchievements, (int)gamePersistence.gamesPlayed);
        AchievementChecker.checkIncremental(Config.combosAchievements, (int)gamePersistence.combos);

        panelsManager.gameOverState();
        panelsManager.gameOverPanelPopup.open();
        if (!settingsManager.persistence.adsRemoved)
            StartCoroutine(adsManager.gameOverAds(gamePersistence.gamesPlayed, Config.gameOverAdsDelaySeconds));
        if (!gamePersistence.gameRated && gamePersistence.gamesPlayed % Config.ratePanelGamesRatio == 0)
            panelsManager.ratePanelState();
    }

    void onPersistenceChange()
    {
        // Any settings change is saved, and the sound state is reapplied from the settings.
        PersistenceManager.saveData();
        audioManager.toggleAllSound(settingsManager.getSoundAll());
    }

    void onAPPRated()
    {
        gamePersistence.gameRated = true;
        PersistenceManager.saveData();
    }

    void onRemoveAds()
    {
        // The ads removal is stored and saved, and both the button and the banner are taken away.
        settingsManager.removeAds();
        PersistenceManager.saveData();
        adsManager.removeAddsButton();
        adsManager.hideBanner();
    }

    void onPurchaseError()
    {
        audioManager.playError();
    }
}
