/*
 * Groups three distinct integer codes, zero through two, each naming a kind of achievement by
 * constant.
 */
using UnityEngine;


/*
   *********************************************
AchievementsTypes class implementation
   *********************************************
*/

public static class AchievementTypes
{
	public const int NONINCREMENTAL = 0;
	public const int INCREMENTAL = 1;
	public const int BOOLEAN = 2;
}
