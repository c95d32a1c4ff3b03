/*
 * Tests the tutorial end to end by driving a Scene with typed commands and checking both the text
 * that "show" returns and the game's managers. Each test opens its own Scene, whose Dispose
 * deletes its prefs folder and fails on any newly logged error. The first test follows the
 * first-launch tutorial until its flag is saved and read back after a restart; the second reopens
 * it from the settings.
 */
using Xunit;

/// <summary>
/// The tutorial, through the player.
/// </summary>
public class TutorialTests
{
    [Fact]
    public void theFirstPlayRunsTheTutorialAndItsOkStartsTheRound()
    {
        using (var scene = new Scene())
        {
            string tutorial = scene.run("click PlayButton", "wait 1", "show");
            Assert.Contains("TutorialPanel/TutorialAnimation", tutorial);
            Assert.Contains("GamePanel/Box1/BlockingPanel", tutorial);
            // Two more seconds leave the shown tree unchanged, so the tutorial waits for the
            // player rather than advancing on its own.
            Assert.Equal(tutorial, scene.run("wait 2", "show"));

            string first = Config.tutorialFirstItemIndex, second = Config.tutorialSecondItemIndex;
            // Box 0 holds exactly the two tutorial values, and item 3 of sets 3 and 5 carries
            // them, which is why those two items are tapped below.
            Assert.Equal(new[] { first, second }, scene.filled(0));
            Assert.Equal(first, scene.game.setManager.sets[3].item3.getValue());
            Assert.Equal(second, scene.game.setManager.sets[5].item3.getValue());

            string done = scene.run("click Set3/Item3", "click Set5/Item3", "click Box0", "wait 1", "show");
            Assert.DoesNotContain("TutorialAnimation", done);
            Assert.Contains("TutorialPanel/TutorialOkButton [clickable]", done);
            Assert.Equal(50, scene.game.progressBarManager.total);

            string round = scene.run("click TutorialOkButton", "wait 1", "show");
            Assert.DoesNotContain("TutorialPanel", round);
            Assert.True(scene.game.setManager.moveSetsEnabled);
            Assert.True(scene.game.progressBarManager.started);

            // restart keeps the same prefs folder, so the helpDisplayed flag saved by the first
            // Play survives and the next Play skips the tutorial.
            scene.restart();
            Assert.True(PersistenceManager.getGamePersistence().helpDisplayed);
            string next = scene.run("click PlayButton", "wait 1", "show");
            Assert.DoesNotContain("TutorialPanel", next);
            Assert.Contains("GamePanel/PauseButton [clickable]", next);
        }
    }

    [Fact]
    public void howToPlayRunsTheTutorialFromTheSettings()
    {
        using (var scene = new Scene())
        {
            scene.startRound();
            string tutorial = scene.run("click PauseButton", "click PauseHomeButton", "click SettingsButton", "click HowToPlayButton", "wait 1", "show");
            Assert.Contains("TutorialPanel/TutorialOkButton [clickable]", tutorial);
            Assert.DoesNotContain("SettingsPanel", tutorial);
            Assert.False(scene.game.setManager.moveSetsEnabled);

            Box box = scene.game.boxManager.boxes[2];
            string drawn = box.miniboxes[0].getValue();
            // Copying box 2's first minibox value onto Set0/Item1 gives the tap a matching item,
            // and delivering it is expected to leave that minibox empty.
            scene.game.setManager.sets[0].item1.setValue(drawn);
            scene.run("click Set0/Item1", "click Box2", "wait 1");
            Assert.Equal(Config.spriteProvider_EMPTY_ITEM, box.miniboxes[0].getValue());
        }
    }
}
