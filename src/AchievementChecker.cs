/*
 * Checks a score or progress value against each achievement's target. Non-incremental checking
 * unlocks every listed achievement whose target has been reached. Incremental checking sends each
 * INCREMENTAL achievement its progress as a rounded percentage.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using System;

public static class AchievementChecker  {

	public static void unLock(Achievement achievement){
		achievement.Unlock();
	}
    public static void checkNonIncremental(List<Achievement> achievements, float score){
        foreach (Achievement achievement in achievements) 
            {
                // This ignores the type field, so any achievement in the list unlocks once the
                // score reaches its target; a target of 0 unlocks on any non-negative score.
                if (score >= achievement.target)
                {
                    achievement.Unlock();
                }
             }
    }
    public static void checkIncremental(List<Achievement> achievements, ObscuredFloat value){
        foreach (Achievement achievement in achievements){  
            // Only incremental achievements take percentage progress.
            if(achievement.type==AchievementTypes.INCREMENTAL){
                 // Example: value 37 and target 50 give 0.74, then about 74; ratios above 1 clamp
                 // to 100.
                 ObscuredFloat incr = Mathf.Clamp((float)(Math.Round(value / achievement.target, 2) * 100), 0, 100);
                Debug.Log("Incrementing the perc of achievement " + achievement.id+ " with perc " + incr);
                achievement.incrementProgress(incr);
            }
        }
    }
}
