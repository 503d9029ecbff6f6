// Stand-in for the platform game service (sign-in, leaderboard, achievements): a GameServicesProxy that signs
// in and out at once, keeps the submitted scores and unlocked achievements, and prints them when shown.
using System.Collections.Generic;
using UnityEngine;

public class PlatformGameServicesProxy : GameServicesProxy
{
    bool signedIn;
    public readonly List<string> scores = new List<string>();
    public readonly List<string> achievements = new List<string>();

    public override void SignIn()
    {
        signedIn = true;
        Host.Print("[game service] signed in");
        OnSignInSucceeded();
    }

    public override void SignOut()
    {
        signedIn = false;
        Host.Print("[game service] signed out");
        OnSignedOut();
    }

    public override bool IsSignedIn()
    {
        return signedIn;
    }

    public override void ShowLeaderboard()
    {
        Host.Print("[game service] leaderboard: " + string.Join(", ", scores));
    }

    public override void ShowAchievement()
    {
        Host.Print("[game service] achievements: " + string.Join(", ", achievements));
    }

    public override void SubmitScore(float score, int leaderboardIndex)
    {
        scores.Add(leaderboardIndex + ":" + score);
        OnScoreSubmitted();
    }

    public override void SubmitScore(float score, string leaderboardName)
    {
        scores.Add(leaderboardName + ":" + score);
        OnScoreSubmitted();
    }

    public override void UnlockAchievement(string achievementId)
    {
        if (!achievements.Contains(achievementId))
        {
            achievements.Add(achievementId);
        }
    }
}
