using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The player's scene on a fresh prefs folder, driven by typed commands. No error may be logged.
/// </summary>
public class Scene : IDisposable
{
    public Player player;
    public int allowedErrors;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    readonly int errors = Debug.errors;
    int mark = Debug.lines.Count;

    public Scene(string lang = "en_US.UTF-8", string platform = "Android")
    {
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", prefs);
        Environment.SetEnvironmentVariable("LANG", lang);
        Environment.SetEnvironmentVariable("GAME_PLATFORM", platform);
        Environment.SetEnvironmentVariable("GAME_SEED", "7");
        player = new Player();
    }

    public GameManager game { get { return player.game; } }

    public string run(params string[] commands)
    {
        return string.Concat(commands.Select(c => player.command(c)));
    }

    /// <summary>
    /// What was logged since the last call.
    /// </summary>
    public string logged()
    {
        string lines = string.Join("\n", Debug.lines.Skip(mark));
        mark = Debug.lines.Count;
        return lines;
    }

    public void restart(string lang = "en_US.UTF-8")
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        EngineLoop.quit();
        player = new Player();
    }

    /// <summary>
    /// The first Play opens the tutorial; its OK starts the round.
    /// </summary>
    public void startRound()
    {
        run("click PlayButton", "wait 1", "click TutorialOkButton", "wait 1");
    }

    /// <summary>
    /// The path of the set item that holds the value.
    /// </summary>
    public string itemWith(string value)
    {
        Set[] sets = game.setManager.sets;
        for (int s = 0; s < sets.Length; s++)
        {
            Item[] items = { sets[s].item1, sets[s].item2, sets[s].item3 };
            for (int i = 0; i < 3; i++)
                if (items[i].getValue() == value) return "Set" + s + "/Item" + (i + 1);
        }
        return null;
    }

    /// <summary>
    /// Taps every item of the box's values, then the box, and lets the items fly.
    /// </summary>
    public void fillBox(int box)
    {
        foreach (var value in filled(box))
            run("click " + itemWith(value));
        run("click Box" + box, "wait 0.5");
    }

    /// <summary>
    /// The text of a TextsManager label.
    /// </summary>
    public string text(string name)
    {
        return ((TMPro.TextMeshProUGUI)typeof(TextsManager).GetField(name).GetValue(game.textsManager)).text;
    }

    /// <summary>
    /// The box's values that are not empty.
    /// </summary>
    public string[] filled(int box)
    {
        return game.boxManager.boxes[box].getValues().Where(v => v != null && v != Config.spriteProvider_EMPTY_ITEM).ToArray();
    }

    public void Dispose()
    {
        EngineLoop.quit();
        if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
        Assert.Equal(errors + allowedErrors, Debug.errors);
    }
}
