/*
 * Runs code without a Scene: the advertising id lookup, the LeanTween UI example stepped by
 * EngineLoop.frame on plain GameObjects, and I18n's share text and initial locale. xUnit builds a
 * new instance for each test, so errors holds Debug.errors at that test's start and each test
 * compares against its own mark. Dispose quits the engine loop, clears the environment variables
 * the tests set and swaps the advertising id callback for an empty one, so no test sees another's
 * state.
 */
using System;
using SA.Common.Models;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The parts no button of the game calls: GooglePlayUtils, LeanTween's UI example and I18n.
/// </summary>
public class OutsideSceneTests : IDisposable
{
    readonly int errors = Debug.errors;

    public void Dispose()
    {
        EngineLoop.quit();
        Environment.SetEnvironmentVariable("GAME_AD_ID", null);
        Environment.SetEnvironmentVariable("GAME_AD_LIMIT", null);
        Environment.SetEnvironmentVariable("LANG", null);
        GooglePlayUtils.ActionAdvertisingIdLoaded = delegate { };
    }

    [Fact]
    public void theAdvertisingIdComesBackFromTheDeviceOrFails()
    {
        GP_AdvertisingIdLoadResult result = null;
        GooglePlayUtils.ActionAdvertisingIdLoaded = r => result = r;
        // GAME_AD_ID and GAME_AD_LIMIT supply what the lookup reports as the id and the limit
        // flag.
        Environment.SetEnvironmentVariable("GAME_AD_ID", "38400000-8cf0-11bd-b23e-10b96e40000d");
        Environment.SetEnvironmentVariable("GAME_AD_LIMIT", "true");

        // The callback has run by the time GetAdvertisingId returns, since result is read straight
        // after.
        GooglePlayUtils.Instance.GetAdvertisingId();
        Assert.True(result.IsSucceeded);
        Assert.Equal("38400000-8cf0-11bd-b23e-10b96e40000d", result.id);
        Assert.True(result.isLimitAdTrackingEnabled);

        // With no id set the lookup fails with a null id, and the failure logs no error.
        Environment.SetEnvironmentVariable("GAME_AD_ID", null);
        GooglePlayUtils.Instance.GetAdvertisingId();
        Assert.False(result.IsSucceeded);
        Assert.Null(result.id);
        Assert.Equal(errors, Debug.errors);
    }

    static void runFrames(float seconds)
    {
        // Steps the engine in frames of one thirtieth of a second until the given time has passed.
        for (float t = 0; t < seconds; t += 1f / 30) EngineLoop.frame(1f / 30);
    }

    [Fact]
    public void theUiExampleMovesScalesTurnsAndColoursItsButton()
    {
        GameObject button = new GameObject("Button");
        Image image = button.AddComponent<Image>();
        GameObject example = new GameObject("Example");
        example.AddComponent<GeneralSimpleUiCS>().button = (RectTransform)button.transform;
        runFrames(5.1f);

        RectTransform rt = (RectTransform)button.transform;
        Assert.Equal(new Vector2(200, -100), rt.anchoredPosition);
        Assert.Equal(new Vector3(2, 2, 2), rt.localScale);
        // Compared to three decimal places, so a float remainder near zero still passes.
        Assert.Equal(0, rt.localEulerAngles.z, 3);
        Assert.Equal(Color.green, image.color);
        Assert.Equal(new Vector3(0, 1, 0), example.transform.position);
        Assert.Equal(errors, Debug.errors);
    }

    [Fact]
    public void theUiExampleWithoutAButtonLogsItsErrorAndStartsNothing()
    {
        GameObject example = new GameObject("Example");
        example.AddComponent<GeneralSimpleUiCS>();
        runFrames(2);

        // Without a button the example logs exactly one error and leaves its own object where it
        // was.
        Assert.Equal(errors + 1, Debug.errors);
        Assert.Equal(new Vector3(0, 0, 0), example.transform.position);
    }

    [Fact]
    public void theShareTextIsInTheCurrentLanguage()
    {
        I18n.setLocale("English");
        Assert.Equal("I just made 42 points in " + I18n.Twitter_hashTag + ". Android (" + Config.googlePlayAPPURL + ") IOS (" + Config.iosAPPURL + ")",
            I18n.getScreenshotShareText(42));
        I18n.setLocale("Spanish");
        Assert.StartsWith("He conseguido 7 puntos en " + I18n.Twitter_hashTag, I18n.getScreenshotShareText(7));
        // Set back to English because the locale is static and other tests read it.
        I18n.setLocale("English");
    }

    [Fact]
    public void theInitialLocaleIsTheSavedOneThenTheDevicesThenEnglish()
    {
        // LANG es_ES.UTF-8 makes the device language Spanish.
        Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
        // A saved locale wins; "None" or an unknown name falls to the device language, and German,
        // which the game lacks, falls to English.
        Assert.Equal("Polish", I18n.getInitialLocale("Polish"));
        Assert.Equal("Spanish", I18n.getInitialLocale("None"));
        Assert.Equal("Spanish", I18n.getInitialLocale("Klingon"));
        Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
        Assert.Equal("English", I18n.getInitialLocale("None"));
    }
}
