/*
 * Opens the leaderboard and achievements of the platform's game service.
 */
using UnityEngine;

public class GPGS
{
    public static void showLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public static void showAchievements()
    {
        Social.ShowAchievementsUI();
    }
}
