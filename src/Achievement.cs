/*
 * Wraps one game-service achievement id with its type and target, and passes unlock and
 * progress-increment requests to UM_GameServiceManager.instance.
 */
using UnityEngine;
using System;
using SA.Pattern;

public class Achievement {

    public float target;
	public int type;
    public String id;
    public bool incremental;
	/// <summary>
	/// Type defaults to NONINCREMENTAL and target to 0.
	/// </summary>
	public Achievement(string _id, int _type=AchievementTypes.NONINCREMENTAL, float _target=0)
    {
		id = _id;
		type = _type;
        target = _target;
    }
    public void incrementProgress(float progress)
    {
        // Zero or negative progress is dropped, so no increment call reaches the service.
        if (progress > 0)
            UM_GameServiceManager.instance.IncrementAchievement(id, progress);
    }
    public void Unlock()
    {
        UM_GameServiceManager.instance.UnlockAchievement(id);
    }
}
