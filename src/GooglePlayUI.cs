/*
 * Gives UI buttons entry points that forward to PlayGamesScript's static helpers for showing
 * achievements and the leaderboard.
 */
using Google.Play.Common;
using UnityEngine;

public class GooglePlayUI : MonoBehaviour
{
    public static GooglePlayUI Instance { get; private set; }

    private void Start()
    {
        Instance = this;
    }

    public void ShowAchievements()
    {
        PlayGamesScript.ShowAchievementsUI();
    }

    public void ShowLeaderboard()
    {
        PlayGamesScript.ShowLeaderboardUI();
    }
}
