// Stand-in for Ultimate Mobile's game services (sign-in, leaderboards, achievements): logs each call.
using UnityEngine;

public class UM_GameServiceManager
{
    public static readonly UM_GameServiceManager Instance = new UM_GameServiceManager();

    /// <summary>
    /// This only logs; the real manager signs the player in to the platform's game service.
    /// </summary>
    public void Connect()
    {
        Debug.Log("game services: connect");
    }

    public void ShowLeaderBoardUI(string leaderboardId)
    {
        Debug.Log("game services: leaderboard " + leaderboardId);
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("game services: achievements");
    }

    public void IncrementAchievement(string achievementId, float percentages)
    {
        Debug.Log("game services: achievement " + achievementId + " +" + percentages);
    }
}
