/*
 * Holds the game's tuning constants and achievement lists as constants and static read-only lists.
 * When a round ends, GameManager reads the game-over ad delay, the rate panel interval and the
 * three achievement lists from here.
 */
using System.Collections.Generic;

/// <summary>
/// Game tuning values. Store ids and URLs are placeholders.
/// </summary>
public static class Config
{
    //Ads
    public const int adsGameRatio = 3;
    public const float interstitialReloadDelaySeconds = 10f;
    /// <summary>
    /// GameManager.onTimeUp passes this to the game-over ads coroutine, together with the games
    /// played, only when ads have not been removed.
    /// </summary>
    public const float gameOverAdsDelaySeconds = 1f;

    //Boxes and tutorial
    public const int boxManager_startingItems = 3;
    // Sprite keys "group-item"; every group holds an item 0.
    public const string tutorialFirstItemIndex = "0-0";
    public const string tutorialSecondItemIndex = "1-0";

    //Sprite provider
    public const string spriteProvider_EMPTY_ITEM = "empty";
    public const int spriteProvider_GroupStackBaseTopIndex = 4;
    public const int spriteProvider_GroupBaseTopIndex = 1;
    public const int spriteProvider_RangeIncrease = 1;

    //Sets, in units per second
    public const float setManager_itemFlyTime = 0.3f;
    public const float setManager_initialIncrease = 60f;
    public const float setManager_maxIncrease = 200f;
    public const float setManager_increaseRatio = 5f;

    //Progress bar, in percent of the bar per second
    public const float progressBar_initialSpeed = 3f;
    public const float progressBar_maxSpeed = 10f;
    public const int progressBar_proratedLevels = 50;
    public const float progressBar_increaseRatioAfterTop = 0.1f;
    public const float progressBar_timeIncrease = 3f;
    public const int progressBar_comboPoints = 3;
    public const float progressBar_comboIncrease = 5f;
    public const int progressBar_superComboPoints = 5;
    public const float progressBar_superComboIncrease = 7f;

    //Rate us
    public const int minimumStarsToRate = 4;
    /// <summary>
    /// GameManager opens the rate panel after a round when gamesPlayed is a multiple of this and
    /// the game is not rated yet: with 3, that is after games 3, 6, 9 and so on.
    /// </summary>
    public const int ratePanelGamesRatio = 3;
    public const string googlePlayAPPURL = "https://play.google.com/store/apps/details?id=com.example.game";
    public const string iosAPPURL = "https://apps.apple.com/app/id000000000";

    //Animations
    public const float textFaderTime = 1f;
    public const float transitionerTransitionTime = 0.3f;

    //Achievements
    public static readonly List<Achievement> scoreAchievements = new List<Achievement>() {
        new Achievement("achievement_score_10", AchievementTypes.NONINCREMENTAL, 10),
        new Achievement("achievement_score_25", AchievementTypes.NONINCREMENTAL, 25),
        new Achievement("achievement_score_50", AchievementTypes.NONINCREMENTAL, 50)
    };
    /// <summary>
    /// Checked as incremental against the lifetime games played each time a round ends.
    /// </summary>
    public static readonly List<Achievement> gamesPlayedAchievements = new List<Achievement>() {
        new Achievement("achievement_games_10", AchievementTypes.INCREMENTAL, 10),
        new Achievement("achievement_games_100", AchievementTypes.INCREMENTAL, 100)
    };
    /// <summary>
    /// Checked against the lifetime count of simple combos only; GameManager counts super combos in
    /// a separate counter that no list here uses.
    /// </summary>
    public static readonly List<Achievement> combosAchievements = new List<Achievement>() {
        new Achievement("achievement_combos_10", AchievementTypes.INCREMENTAL, 10),
        new Achievement("achievement_combos_50", AchievementTypes.INCREMENTAL, 50)
    };
}
