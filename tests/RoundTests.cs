/*
 * Drives a Scene through whole rounds: startRound begins one, clicks on items and boxes move
 * values from the sets into the boxes, wait advances game time, and fillBox completes a box.
 * Checks read the show output, scene.text for one label, filled for a box's filled slots and the
 * managers on scene.game for boxes, sets, progress bar and audio. The achievement test alone calls
 * AchievementChecker directly, reading Debug.lines from a mark taken before its calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The start, a round, combos, completed boxes, time up, pause and a restart, through the player.
/// </summary>
public class RoundTests
{
    [Fact]
    public void startShowsTheMenuInTheDeviceLanguageUnlessOneWasSaved()
    {
        // Starting with a Spanish device locale gives a Spanish menu, menu music and no game
        // panel.
        using (var scene = new Scene("es_ES.UTF-8"))
        {
            string menu = scene.run("show");
            Assert.Contains("MenuPanel/RemoveAdsButton/textRemoveAds \"Quitar los anuncios\"", menu);
            Assert.DoesNotContain("GamePanel", menu);
            Assert.True(scene.game.audioManager.menuMusic.isPlaying);

            // Polish chosen here stays after restarts with Spanish or the unreadable "xx", while a
            // new Scene with German shows English.
            scene.run("click SettingsButton", "click PolishButton");
            scene.restart("es_ES.UTF-8");
            Assert.Equal("Usuń reklamy", scene.text("textRemoveAds"));
            scene.restart("xx");
            Assert.Equal("Usuń reklamy", scene.text("textRemoveAds"));
        }
        using (var scene = new Scene("de_DE.UTF-8"))
            Assert.Equal("Remove Ads", scene.text("textRemoveAds"));
    }

    [Fact]
    public void matchingItemsGoIntoTheBoxAndGiveTimeBack()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            // Box 2's first value is the one to match, and itemWith finds the item that shows it.
            Box box = scene.game.boxManager.boxes[2];
            string value = box.values[0];
            string item = scene.itemWith(value);
            Assert.Contains(item + " sprite", scene.run("show"));

            ProgressBarManager bar = scene.game.progressBarManager;
            float before = bar.total;
            // After the move the item is gone, the box's first minibox holds the empty sprite and
            // box 2 has two filled slots.
            scene.run("click " + item, "click Box2", "wait 1");

            Assert.Null(scene.itemWith(value));
            Assert.Equal(Config.spriteProvider_EMPTY_ITEM, box.miniboxes[0].getValue());
            Assert.Equal(2, scene.filled(2).Length);
            // One second of waiting adds speed to the total and the match takes
            // progressBar_timeIncrease off, to one decimal; a total of 5 with speed 0.5 and
            // increase 2 gives 3.5.
            Assert.Equal(before + bar.speed - Config.progressBar_timeIncrease, bar.total, 1);
            Assert.True(scene.game.audioManager.addedToBoxSource.isPlaying);
        }
    }

    [Fact]
    public void theWrongBoxPlaysTheErrorAndRestoresSlotsAndItems()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            string item = scene.itemWith(scene.game.boxManager.boxes[0].values[0]);
            string[] before = scene.filled(1);

            // A value from box 0 dropped on Box1 is refused: half a second later the error sound
            // plays, box 1 is as before and the item is back, unselected.
            string output = scene.run("click " + item, "click Box1", "wait 0.5", "show");

            Assert.True(scene.game.audioManager.errorSource.isPlaying);
            Assert.Equal(before, scene.filled(1));
            Assert.Contains(item + " sprite item", output);
            Assert.DoesNotContain("selected", output);
            Assert.Empty(scene.game.setManager.getSelectedItems());
        }
    }

    [Fact]
    public void threeItemsAtOnceMakeACombo()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            Box box = scene.game.boxManager.boxes[3];
            // Three of box 3's values selected before the box is clicked go in as one combo.
            foreach (var value in box.values.Take(3)) scene.run("click " + scene.itemWith(value));
            string output = scene.run("click Box3", "wait 0.4", "show");

            // The combo text is a TextFader clone on the game panel, gone a second later, and
            // persistence counts one combo.
            Assert.Contains("GamePanel/TextFader(Clone) \"Great!\"", output);
            Assert.True(scene.game.audioManager.normalCombo.isPlaying);
            Assert.Equal(1, (int)PersistenceManager.getGamePersistence().combos);
            Assert.DoesNotContain("TextFader", scene.run("wait 1", "show"));
        }
    }

    [Fact]
    public void aCompletedBoxScoresSpeedsUpAndStaysBlockedUntilAllFourAre()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            // Completing box 0 scores 1, raises the bar speed and the set increase by
            // setManager_increaseRatio, and covers the box so clicking it reports that.
            scene.fillBox(0);

            Assert.Equal("1", scene.text("textScoreNumber"));
            Assert.True(scene.game.progressBarManager.speed > Config.progressBar_initialSpeed);
            Assert.Equal(Config.setManager_initialIncrease + Config.setManager_increaseRatio, scene.game.setManager.increase);
            Assert.Equal(4, scene.filled(0).Length);
            Assert.Contains("Box0 is covered", scene.run("click Box0"));
            Assert.True(scene.game.audioManager.boxCompletedSource.isPlaying);

            // Completing the other three brings the score to 4, plays the four-boxes sound and
            // within half a second removes the blocking panel.
            for (int b = 1; b < 4; b++) scene.fillBox(b);
            Assert.Equal("4", scene.text("textScoreNumber"));
            Assert.True(scene.game.audioManager.fourBoxesCompleted.isPlaying);
            Assert.DoesNotContain("BlockingPanel", scene.run("wait 0.5", "show"));
        }
    }

    [Fact]
    public void timeUpEndsTheRoundCountsItAndShowsTheInterstitialEveryThirdGame()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            scene.fillBox(1);
            // The result is dropped so the log read below holds only the lines from the game over.
            scene.logged();
            string output = scene.run("wait 20", "show");

            Assert.Contains("GameOverPanel/Slider/GameOverPanel_Timeup \"Time Up!\"", output);
            Assert.Contains("textGameOverScore \"1\"", output);
            Assert.Contains("textGameOverBestScore \"1\"", output);
            Assert.False(scene.game.setManager.moveSetsEnabled);
            Assert.False(scene.game.audioManager.melodySource.isPlaying);
            Assert.Equal(1, (int)PersistenceManager.getGamePersistence().gamesPlayed);
            string log = scene.logged();
            Assert.DoesNotContain("unlock achievement", log);
            // One game of ten sends 10% progress for the games achievement and unlocks nothing.
            Assert.Contains("Game services: achievement achievement_games_10 at 10%", log);
            Assert.DoesNotContain("interstitial shown", log);

            // Two more rounds through replay bring gamesPlayed to 3, and that third game over
            // shows the interstitial.
            scene.run("click ReplayButton", "wait 21", "click ReplayButton", "wait 21");
            Assert.Contains("Ads: interstitial shown", scene.logged());
            Assert.Equal(3, (int)PersistenceManager.getGamePersistence().gamesPlayed);
        }
    }

    [Fact]
    public void achievementsUnlockUpToTheScoreAndSendClampedNonZeroProgress()
    {
        // Debug.lines is static and shared, so only lines after this mark are read.
        int mark = Debug.lines.Count;
        // Score 25 unlocks the 10 and 25 achievements but not 50; 37 combos send 100% for the 10
        // target (370% clamped) and 74% for 50, and 0 games send nothing.
        AchievementChecker.checkNonIncremental(Config.scoreAchievements, 25);
        AchievementChecker.checkIncremental(Config.combosAchievements, 37);
        AchievementChecker.checkIncremental(Config.gamesPlayedAchievements, 0);
        string log = string.Join("\n", Debug.lines.Skip(mark));

        Assert.Contains("unlock achievement achievement_score_10", log);
        Assert.Contains("unlock achievement achievement_score_25", log);
        Assert.DoesNotContain("achievement_score_50", log);
        Assert.Contains("achievement achievement_combos_10 at 100%", log);
        Assert.Contains("achievement achievement_combos_50 at 74%", log);
        Assert.DoesNotContain("Game services: achievement achievement_games", log);
    }

    [Fact]
    public void pauseStopsSetsAndBarResumeGoesOnAndHomeShowsTheMenu()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            string paused = scene.run("click PauseButton", "show");
            Assert.Contains("PausePanel/ResumeButton [clickable]", paused);
            // While paused, two seconds change nothing in the show output.
            Assert.Equal(paused, scene.run("wait 2", "show"));
            Assert.False(scene.game.audioManager.melodySource.isPlaying);

            // Set 0's x drops during a second after resuming, so the sets move again.
            float x = scene.game.setManager.sets[0].getX();
            scene.run("click ResumeButton", "wait 1");
            Assert.True(scene.game.setManager.sets[0].getX() < x);
            Assert.True(scene.game.audioManager.melodySource.isPlaying);

            string menu = scene.run("click PauseButton", "click PauseHomeButton", "show");
            Assert.Contains("MenuPanel/PlayButton [clickable]", menu);
            Assert.DoesNotContain("GamePanel", menu);
            Assert.True(scene.game.audioManager.menuMusic.isPlaying);
        }
    }

    [Fact]
    public void aRestartReadsTheBestScoreAndSettingsBack()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            scene.fillBox(0);
            // Sound turned off after a scored game gives two saved values for the restart to read
            // back.
            scene.run("wait 20", "click GameOverHomeButton", "click SettingsButton", "click SoundButton");
            Assert.False(scene.game.audioManager.menuMusic.isPlaying);

            scene.restart();
            Assert.Equal("1", scene.text("textGameOverBestScore"));
            string settings = scene.run("click SettingsButton", "show");
            Assert.Contains("SoundButton/SoundOff", settings);
            Assert.DoesNotContain("SoundButton/SoundOn", settings);
            Assert.False(scene.game.audioManager.menuMusic.isPlaying);
            // A restart does not count as a game played.
            Assert.Equal(1, (int)PersistenceManager.getGamePersistence().gamesPlayed);
        }
    }
}
