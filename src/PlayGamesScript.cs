/*
 * Signs in to the platform social service when the scene starts. It offers static helpers that
 * report an achievement at 100% progress, submit a leaderboard score and open the achievements or
 * leaderboard screens, all through Unity's Social API. Every callback ignores its success result.
 */
using Google.Play.Common;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayGamesScript : MonoBehaviour
{
    void Start()
    {
        SignIn();
    }

    void SignIn()
    {
        Social.localUser.Authenticate(success =>
        {
        });
    }

    public static void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100.0f, success =>
        {
        });
    }

    public static void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public static void AddScoreToLeaderboard(string leaderboardID, long score)
    {
        Social.ReportScore(score, leaderboardID, success =>
        {
        });
    }

    public static void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
