/*
 * Base game-service bridge whose API methods do nothing and whose IsSignedIn returns false, so on
 * its own it never signs in or submits anything. Its members are virtual, so a derived component
 * can replace them. Its On* methods raise the events that GameServicesManager subscribes to in
 * Awake.
 */
using UnityEngine;

public class GameServicesProxy : MonoBehaviour
{
    public delegate void GameServiceEvent();

    public event GameServiceEvent OnSignInSucceededEvent;
    public event GameServiceEvent OnSignInFailedEvent;
    public event GameServiceEvent OnSignedOutEvent;
    public event GameServiceEvent OnScoreSubmittedEvent;

    public virtual void Awake()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void SignIn()
    {
    }

    public virtual void SignOut()
    {
    }

    public virtual void ShowLeaderboard()
    {
    }

    public virtual void ShowLeaderboard(string leaderboardId)
    {
    }

    public virtual void ShowAchievement()
    {
    }

    public virtual void OnGUI()
    {
    }
    
    public virtual void OnSignInSucceeded()
    {
        Debug.Log("GameServiceProxy::OnSignInSucceeded");
        // Each On* method checks for subscribers first, since invoking an event with none would
        // throw a NullReferenceException.
        if (OnSignInSucceededEvent != null)
        {
            OnSignInSucceededEvent();
        }
    }

    public virtual void OnSignInFailed()
    {
        Debug.Log("GameServiceProxy::OnSignInFailed");
        if (OnSignInFailedEvent != null)
        {
            OnSignInFailedEvent();
        }
    }

    public virtual void OnSignedOut()
    {
        Debug.Log("GameServiceProxy::OnSignedOut");
        if (OnSignedOutEvent != null)
        {
            OnSignedOutEvent();
        }
    }
    public virtual void OnScoreSubmitted()
    {
        if (OnScoreSubmittedEvent != null)
        {
            OnScoreSubmittedEvent();
        }
    }

    //-------------------------------------------------------------------------------
    //Public API

    public virtual bool IsSignedIn()
    {
        // GameServicesManager checks this after every sign-in success event. With this base
        // version it treats sign-in as not confirmed and shows the login button again.
        return false;
    }

    /// <summary>
    /// GameServicesManager.SubmitScore(int) calls this overload with index 0.
    /// </summary>
    public virtual void SubmitScore(float score, int leaderboardIndex)
    {
    }
    public virtual void SubmitScore(float score, string leaderboardName)
    {
    }

    public virtual void UnlockAchievement(int achievementIndex)
    {
    }
    public virtual void UnlockAchievement(string achievementId)
    {
    }
}
