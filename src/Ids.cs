/*
 * Holds the leaderboard and achievement identifiers and maps an achievement identifier to its coin
 * reward and to its slot in the achievement flags. The eight achievements are four distance goals
 * and four zombie kill goals. Both methods check the identifier with Equals against each field in
 * turn, so a null argument throws a NullReferenceException. An identifier that matches no field
 * gets a fallback value: 0 coins from the reward method and -1 from the index method. Callers must
 * check for that -1 before using it as an index.
 */
using UnityEngine;


public static class Ids
{
    public static string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";

    public static string achievement_1000m = "ACHIEVEMENT_1000M_ID_PLACEHOLDER";
    public static string achievement_5000m = "ACHIEVEMENT_5000M_ID_PLACEHOLDER";
    public static string achievement_10000m = "ACHIEVEMENT_10000M_ID_PLACEHOLDER";
    public static string achievement_20000m = "ACHIEVEMENT_20000M_ID_PLACEHOLDER";
    public static string achievement_mummy_zombie_100_kill = "ACHIEVEMENT_MUMMY_KILL_ID_PLACEHOLDER";
    public static string achievement_redcap_zombie_100_kill = "ACHIEVEMENT_REDCAP_KILL_ID_PLACEHOLDER";
    public static string achievement_skeleton_zombie_100_kill = "ACHIEVEMENT_SKELETON_KILL_ID_PLACEHOLDER";
    public static string achievement_yellowcap_zombie_100_kill = "ACHIEVEMENT_YELLOWCAP_KILL_ID_PLACEHOLDER";

    /// <summary>
    /// Every known achievement pays 100 coins.
    /// </summary>
    public static int achievement_reward(string ahcId)
    {
        if (ahcId.Equals(achievement_1000m))
        {
            return 100;
        }
        if (ahcId.Equals(achievement_5000m))
        {
            return 100;
        }
        if (ahcId.Equals(achievement_10000m))
        {
            return 100;
        }
        if (ahcId.Equals(achievement_20000m))
        {
            return 100;
        }
        if (ahcId.Equals(achievement_mummy_zombie_100_kill))
        {
            return 100;
        }
        if (ahcId.Equals(achievement_redcap_zombie_100_kill))
        {
            return 100;
        }
        if (ahcId.Equals(achievement_skeleton_zombie_100_kill))
        {
            return 100;
        }
        if (ahcId.Equals(achievement_yellowcap_zombie_100_kill))
        {
            return 100;
        }

        return 0;
    }
    /// <summary>
    /// Indexes 0 to 3 are distance goals and 4 to 7 are kill goals, which fits the 8 flags in
    /// SaveData.mUnlockedAchievements.
    /// </summary>
    public static int achievement_Idx(string ahcId)
    {
        if (ahcId.Equals(achievement_1000m))
        {
            return 0;
        }
        if (ahcId.Equals(achievement_5000m))
        {
            return 1;
        }
        if (ahcId.Equals(achievement_10000m))
        {
            return 2;
        }
        if (ahcId.Equals(achievement_20000m))
        {
            return 3;
        }
        if (ahcId.Equals(achievement_mummy_zombie_100_kill))
        {
            return 4;
        }
        if (ahcId.Equals(achievement_redcap_zombie_100_kill))
        {
            return 5;
        }
        if (ahcId.Equals(achievement_skeleton_zombie_100_kill))
        {
            return 6;
        }
        if (ahcId.Equals(achievement_yellowcap_zombie_100_kill))
        {
            return 7;
        }

        return -1;
    }
}//Ids
