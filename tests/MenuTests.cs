/*
 * Each test builds a Scene, drives it with text commands such as "click", "hover", "wait" and
 * "answer" passed to run, and checks the text run returns for "show", the lines from logged, the
 * audio sources' isPlaying flags, the saved game persistence and the popup in MNPopup.current. The
 * using blocks dispose each Scene before the test ends or before the next Scene in the same test
 * is built. Several tests set gamesPlayed before a round so that its game over reaches the count
 * the rate panel and interstitial depend on. Restarts are used to check that a change was stored,
 * not only shown.
 */
using Xunit;

/// <summary>
/// Settings, language, sound, reset, purchases, rate us and about, through the player.
/// </summary>
public class MenuTests
{
    [Fact]
    public void settingsAndAboutOpenOverTheMenuAndCloseBackToIt()
    {
        using (var scene = new Scene())
        {
            // Settings open over the menu: the menu's PlayButton is still listed but not
            // clickable, and closing settings makes it clickable again.
            string settings = scene.run("click SettingsButton", "show");
            Assert.Contains("SettingsPanel/textSettingsTitle \"Settings\"", settings);
            Assert.Contains("MenuPanel/PlayButton [not clickable]", settings);
            Assert.Contains("MenuPanel/PlayButton [clickable]", scene.run("click SettingsCloseButton", "show"));

            string about = scene.run("click AboutButton", "show");
            Assert.Contains("AboutPanel/AboutPanel_Title \"The team\"", about);
            Assert.Contains("AboutPanel/AboutPanel_Version \"1.0\"", about);
            // After closing, no line of the show output names AboutPanel at all, so the panel is
            // gone rather than only made unclickable.
            Assert.DoesNotContain("AboutPanel", scene.run("click AboutCloseButton", "show"));
        }
    }

    [Fact]
    public void theSoundButtonSwapsTheIconsAndTurnsAllAudioOffAndOn()
    {
        using (var scene = new Scene())
        {
            // One click of SoundButton turns sound off: the icon child switches to SoundOff and
            // the menu music stops.
            string off = scene.run("click SettingsButton", "click SoundButton", "show");
            Assert.Contains("SoundButton/SoundOff", off);
            Assert.DoesNotContain("SoundButton/SoundOn", off);
            Assert.False(scene.game.audioManager.menuMusic.isPlaying);
            // The mute carries into a round, so the melody never starts.
            scene.startRound();
            Assert.False(scene.game.audioManager.melodySource.isPlaying);

            // Going home from a paused round and pressing SoundButton again turns sound back on,
            // which restarts the menu music.
            scene.run("click PauseButton", "click PauseHomeButton", "click SettingsButton", "click SoundButton");
            Assert.True(scene.game.audioManager.menuMusic.isPlaying);
        }
    }

    [Fact]
    public void aLanguageButtonChangesTheTextsAndTheRatePopupAndIsDisabled()
    {
        using (var scene = new Scene())
        {
            string changedTo = null;
            // The handler records the language name passed to listeners; it is removed right after
            // the click because langChanged is static and would outlive the test.
            I18n.StringParamDelegator onChange = lang => changedTo = lang;
            I18n.langChanged += onChange;
            string output = scene.run("click SettingsButton", "click PortugueseButton", "show");
            I18n.langChanged -= onChange;
            Assert.Equal("Portuguese", changedTo);
            Assert.Contains("textRemoveAds \"Remover os anúncios\"", output);
            Assert.Contains("PortugueseButton [not clickable]", output);
            Assert.Contains("EnglishButton [clickable]", output);

            // With gamesPlayed at 2 this round's game over is the third, which brings the rate
            // panel; "wait 20" runs the round out and five stars lead to the store popup.
            PersistenceManager.getGamePersistence().gamesPlayed = 2;
            scene.run("click SettingsCloseButton");
            scene.startRound();
            scene.run("wait 20", "click Star5", "click RateButton");
            // The store popup's message is in Portuguese, so the language chosen before the round
            // reaches it.
            Assert.Equal("Por favor, ajuda-nos classificando este jogo na loja", MNPopup.current.message);
        }
    }

    [Fact]
    public void resetAsksFirstAndYesClearsTheScores()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            // Filling box 0 scores 1, so the game over stores a best score of 1 and a gamesPlayed
            // of 1 before reset is tried.
            scene.fillBox(0);
            scene.run("wait 20", "click GameOverHomeButton", "click SettingsButton", "click ResetButton");
            // Reset first asks: show prints the popup's title, message and each answer's id with
            // its label.
            Assert.Contains("popup: Reseting Achievements: Are you sure you want to reset your achievements? [YES: Yes / NO: No]", scene.run("show"));

            // Answering NO leaves both the saved games count and the shown best score as they
            // were.
            scene.run("answer NO");
            Assert.Equal(1, (int)PersistenceManager.getGamePersistence().gamesPlayed);
            Assert.Equal("1", scene.text("textGameOverBestScore"));

            // Answering YES clears both and opens a second popup titled Game Scores Reset.
            scene.run("click ResetButton", "answer YES");
            Assert.Equal("Game Scores Reset", MNPopup.current.title);
            Assert.Equal("0", scene.text("textGameOverBestScore"));
            // The zeros are checked again after a restart to show the reset was saved.
            scene.restart();
            Assert.Equal(0, (int)PersistenceManager.getGamePersistence().gamesPlayed);
            Assert.Equal("0", scene.text("textGameOverBestScore"));
        }
    }

    [Fact]
    public void restoreShowsItsMessageOnlyOnIPhone()
    {
        // On the iPhone platform the restore button answers with a popup; on the default Android
        // platform it opens none, so MNPopup.current stays null.
        using (var scene = new Scene(platform: "IPhonePlayer"))
        {
            scene.run("click SettingsButton", "click RestoreButton");
            Assert.Equal("No purchases to restore", MNPopup.current.message);
        }
        using (var scene = new Scene())
        {
            scene.run("click SettingsButton", "click RestoreButton");
            Assert.Null(MNPopup.current);
        }
    }

    [Fact]
    public void anUnpaidPurchaseShowsTheErrorAndAdsStay()
    {
        using (var scene = new Scene())
        {
            // Without a paid answer the purchase fails: an error popup, the error sound, and the
            // remove-ads button still offered.
            scene.run("click RemoveAdsButton");
            Assert.Equal("Purchase not completed", MNPopup.current.title);
            Assert.True(scene.game.audioManager.errorSource.isPlaying);
            Assert.Contains("MenuPanel/RemoveAdsButton [clickable]", scene.run("show"));
        }
    }

    [Fact]
    public void aPaidPurchaseRemovesTheAdsForGood()
    {
        using (var scene = new Scene())
        {
            // answerPaidForTests makes the purchase succeed; the result of logged is dropped here
            // so the later call holds only what the purchase writes.
            UM_InAppPurchaseManager.answerPaidForTests();
            scene.logged();
            string output = scene.run("click RemoveAdsButton", "show");
            Assert.Equal("Ads Removed", MNPopup.current.title);
            Assert.DoesNotContain("RemoveAdsButton", output);
            Assert.Contains("Ads: banner hidden", scene.logged());

            // gamesPlayed 2 makes this the third game over, the one that shows an interstitial
            // with ads on; with ads removed neither it nor a banner appears.
            PersistenceManager.getGamePersistence().gamesPlayed = 2;
            scene.startRound();
            scene.run("wait 22");
            string log = scene.logged();
            Assert.Equal(3, (int)PersistenceManager.getGamePersistence().gamesPlayed);
            Assert.DoesNotContain("interstitial shown", log);
            Assert.DoesNotContain("banner shown", log);

            // After a restart the button stays gone and the ads are not even initialised, so the
            // removal was saved.
            scene.restart();
            Assert.DoesNotContain("RemoveAdsButton", scene.run("show"));
            Assert.DoesNotContain("Ads: init", scene.logged());
        }
    }

    /// <summary>
    /// The third game over offers the rate panel.
    /// </summary>
    static Scene atTheRatePanel()
    {
        var scene = new Scene();
        // Two games already played make this round's game over the third, the one that offers the
        // rate panel.
        PersistenceManager.getGamePersistence().gamesPlayed = 2;
        scene.startRound();
        scene.run("wait 20");
        // The rate button starts unclickable until a star is chosen.
        Assert.Contains("RatePanel/PanelRating/RateButton [not clickable]", scene.run("show"));
        // The caller owns the returned scene and disposes it, as every test here does with using.
        return scene;
    }

    [Fact]
    public void starsLightOnHoverAndARatingBelowTheMinimumThanksAtOnce()
    {
        using (var scene = atTheRatePanel())
        {
            // Hovering Star2 lights the stars up to it: Star2 shows no alpha while Star3 is still
            // at 0.5, and the rate button becomes clickable.
            string output = scene.run("hover Star2", "show");
            Assert.Contains("Star2 [clickable]", output);
            Assert.Contains("Star3 alpha 0.5 [clickable]", output);
            Assert.Contains("RateButton [clickable]", output);

            // Three stars is below the minimum that Star4 in the next test reaches, so the panel
            // thanks at once and no store popup opens.
            output = scene.run("click Star3", "click RateButton", "show");
            Assert.Contains("RatePanel/PanelThanks/textThanksForRating \"THANKS A LOT FOR RATING!!\"", output);
            Assert.DoesNotContain("PanelRating", output);
            Assert.Null(MNPopup.current);

            // After a restart gameRated is still set, and with gamesPlayed at 5 the next game over
            // shows no rate panel.
            scene.restart();
            Assert.True(PersistenceManager.getGamePersistence().gameRated);
            PersistenceManager.getGamePersistence().gamesPlayed = 5;
            scene.run("click PlayButton", "wait 1", "wait 20");
            Assert.DoesNotContain("RatePanel", scene.run("show"));
        }
    }

    [Fact]
    public void aRatingAtTheMinimumOpensTheStorePopupAndRatedThanks()
    {
        using (var scene = atTheRatePanel())
        {
            // Four stars, the minimum, opens the store popup and marks the game rated before any
            // answer is given.
            scene.run("click Star4", "click RateButton");
            Assert.Equal("Thanks a lot", MNPopup.current.title);
            Assert.True(PersistenceManager.getGamePersistence().gameRated);
            // RATED logs the Google Play store page and switches the panel to its thanks text.
            scene.run("answer RATED");
            Assert.Contains("Store page opened: " + Config.googlePlayAPPURL, scene.logged());
            Assert.Contains("PanelThanks/textThanksForRating", scene.run("show"));
        }
    }

    [Fact]
    public void remindOrDeclineInTheStorePopupGivesAFreshPanel()
    {
        // Each answer gets its own fresh scene; either one resets the panel to rating, with the
        // button unclickable, Star1 unlit and no thanks panel.
        foreach (var answer in new[] { "REMIND", "DECLINED" })
            using (var scene = atTheRatePanel())
            {
                string output = scene.run("click Star5", "click RateButton", "answer " + answer, "show");
                Assert.Contains("RatePanel/PanelRating/RateButton [not clickable]", output);
                Assert.Contains("Star1 alpha 0.5", output);
                Assert.DoesNotContain("PanelThanks", output);
            }
    }

    [Fact]
    public void theRatePanelGoesHomeOrCloses()
    {
        using (var scene = atTheRatePanel())
        {
            // Close returns to the game over panel, where replay is offered; back, below, goes to
            // the menu.
            string output = scene.run("click RateCloseButton", "show");
            Assert.DoesNotContain("RatePanel", output);
            Assert.Contains("GameOverPanel/Slider/ReplayButton [clickable]", output);
        }
        using (var scene = atTheRatePanel())
        {
            string output = scene.run("click RateBackButton", "show");
            Assert.Contains("MenuPanel/PlayButton [clickable]", output);
            Assert.DoesNotContain("RatePanel", output);
        }
    }
}
