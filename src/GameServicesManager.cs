/*
 * Keeps one persistent GameServicesManager that sits between the game's UI and a GameServicesProxy
 * component on the same GameObject. Awake sets up the singleton, removes later duplicates and
 * subscribes to the proxy's sign-in, sign-out and score events. Those handlers update
 * isSignedInToGameService, show or hide the login, leaderboard and achievement buttons, and
 * re-raise the manager's own events. Button clicks and score and achievement calls go through the
 * proxy, and ask it to sign in when the player is signed out. PlayerPrefs flags record a past
 * sign-in, so Start can sign in again on the next launch, and record whether the score sign-in
 * prompt was already shown.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameServicesManager : MonoBehaviour
{
    public delegate void GameServiceManagerEvent();

    private bool loginGameServiceButtonWasClicked;

    /// <summary>
    /// These are found by name in UpdateButtons when unset. Every use checks them for null first,
    /// so a scene without these buttons still works.
    /// </summary>
    public GameObject loginGameServiceButton;
    public GameObject leaderboardButton;
    public GameObject achievementButton;

    /// <summary>
    /// Set only in Awake, from a component on the same GameObject. When it is null, every proxy
    /// call is skipped, though button state can still change.
    /// </summary>
    private GameServicesProxy gameServiceProxy;
    /// <summary>
    /// Set true only in OnSignInSucceeded when the proxy confirms, and false in OnSignedOut. It is
    /// not restored from PlayerPrefs, so each launch starts signed out until sign-in succeeds
    /// again.
    /// </summary>
    private bool isSignedInToGameService;

    public static GameServicesManager GetInstance()
    {
        // Null until the first Awake runs.
        return mInstance;
    }

    private void Start()
    {
        Debug.Log("GameServicesManager::Start() gameServiceProxy=" + gameServiceProxy);
        // The flag is written as 1 on a confirmed sign-in and 0 on logout. When it is set,
        // OnLoginButtonClicked is called by name after a 2-second delay, so renaming that method
        // silently stops the automatic sign-in.
        if (PlayerPrefs.GetInt("hasSignedInToGameService", 0) == 1)
        {
            Invoke("OnLoginButtonClicked", 2f);
        }
    }

    public bool IsSignedIn()
    {
        return isSignedInToGameService;
    }

    public bool IsAvailable()
    {
        return (gameServiceProxy != null);
    }

    public void ReleaseButtons()
    {
        loginGameServiceButton = null;
        leaderboardButton = null;
        achievementButton = null;
    }

    public void Awake()
    {
        // A second manager, such as one placed in a scene loaded later, destroys itself before
        // touching the proxy. It then asks the surviving instance to look up that scene's buttons
        // again through OnEnable.
        if (mInstance != null && mInstance != this)
        {
            Debug.Log("GameServicesManager Destroying new instance");
            Destroy(gameObject);
            mInstance.OnEnable();
            return;
        }

        gameServiceProxy = GetComponent<GameServicesProxy>();
        Debug.Log("GameServicesManager Assigning instance");
        Debug.Log("GameServicesManager Assigning instance SystemInfo.deviceModel=" + SystemInfo.deviceModel);
        if(gameServiceProxy)
        {
            Debug.Log("GameServicesManager Awake, gameServiceProxy.name=" + gameServiceProxy.name);
        }
        else
        {
            Debug.Log("GameServicesManager Awake, gameServiceProxy not found");
        }
        Debug.Log("GameServicesManager::Start() PlayerPrefs.GetInt ('hasSignedInToGameService', 0)=" + PlayerPrefs.GetInt("hasSignedInToGameService", 0));

        if (gameServiceProxy)
        {
            // Removing each handler before adding it keeps one subscription per event, so no
            // handler runs twice if Awake runs again on the same object.
            gameServiceProxy.OnSignInSucceededEvent -= OnSignInSucceeded;
            gameServiceProxy.OnSignInFailedEvent -= OnSignInFailed;
            gameServiceProxy.OnSignedOutEvent -= OnSignedOut;
            gameServiceProxy.OnScoreSubmittedEvent -= OnScoreSubmitted;
            gameServiceProxy.OnSignInSucceededEvent += OnSignInSucceeded;
            gameServiceProxy.OnSignInFailedEvent += OnSignInFailed;
            gameServiceProxy.OnSignedOutEvent += OnSignedOut;
            gameServiceProxy.OnScoreSubmittedEvent += OnScoreSubmitted;
        }

        // Only the first instance reaches here, and DontDestroyOnLoad keeps it and its proxy
        // across scene loads.
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        Debug.Log("GameServicesManager OnDestroy");
        // A destroyed duplicate never assigned gameServiceProxy, so it skips this block and leaves
        // the surviving instance's subscriptions alone.
        if (gameServiceProxy)
        {
            gameServiceProxy.OnSignInSucceededEvent -= OnSignInSucceeded;
            gameServiceProxy.OnSignInFailedEvent -= OnSignInFailed;
            gameServiceProxy.OnSignedOutEvent -= OnSignedOut;
            gameServiceProxy.OnScoreSubmittedEvent -= OnScoreSubmitted;
        }
    }

    /// <summary>
    /// Runs on the proxy's event, and also directly from OnLoginButtonClicked when already signed
    /// in. The login button is hidden first and shown again only if the proxy does not report
    /// IsSignedIn, so the result follows the proxy's state rather than the event alone.
    /// </summary>
    private void OnSignInSucceeded()
    {
        Debug.Log("GameServicesManager::OnSignInSucceeded leaderboardButton=" + leaderboardButton);
        if (loginGameServiceButton)
        {
            Debug.Log("deactivating loginGameServiceButton");
            loginGameServiceButton.SetActive(false);
        }
        if (gameServiceProxy && gameServiceProxy.IsSignedIn())
        {
            isSignedInToGameService = true;

            if (achievementButton)
            {
                achievementButton.SetActive(true);
            }

            if (leaderboardButton)
            {
                Debug.Log("activating leaderboardButton");
                leaderboardButton.SetActive(true);
            }

            // Lets Start sign in again on the next launch.
            PlayerPrefs.SetInt("hasSignedInToGameService", 1);
            
        }
        else
        {
            Debug.Log("not signed in, reactivating loginGameServiceButton");
            if (loginGameServiceButton)
            {
                loginGameServiceButton.SetActive(true);
            }
        }
        // The manager's event is forwarded only after the proxy confirms sign-in. An unconfirmed
        // success raises nothing, not even OnSignInFailedEvent.
        if (OnSignInSucceededEvent != null)
        {
            if(gameServiceProxy && gameServiceProxy.IsSignedIn())
            {
                OnSignInSucceededEvent();
            }
        }
    }

    private void OnLevelWasLoaded(int level)
    {
        Debug.Log("GameServicesManager::OnLevelWasLoaded");
    }

    public void OnDisable()
    {
        Debug.Log("GameServicesManager::OnDisable");
    }

    public void UpdateButtons()
    {
        // Unity's null check is also true for destroyed objects, so references left over from an
        // unloaded scene are looked up again. GameObject.Find matches only active objects by exact
        // name, so a button that is inactive at this point stays unset.
        if(!loginGameServiceButton)
        {
            loginGameServiceButton = GameObject.Find("LoginGameServiceButton");
        }
        if (!leaderboardButton)
        {
            leaderboardButton = GameObject.Find("LeaderboardButton");
        }
        if (!achievementButton)
        {
            achievementButton = GameObject.Find("AchievementButton");
        }
        Debug.Log("GameServicesManager leaderboardButton=" + leaderboardButton + " achievementButton=" + achievementButton);
    }

    /// <summary>
    /// A destroyed duplicate also calls this from Awake, which is how a newly loaded scene's
    /// buttons get picked up.
    /// </summary>
    public void OnEnable()
    {
        Debug.Log("GameServicesManager::OnEnable");
        UpdateButtons();
    }

    private void OnSignInFailed()
    {
        Debug.Log("GameServicesManager::OnSignInFailed");
        // The login button was hidden when sign-in started, so the player can try again.
        if (loginGameServiceButton)
        {
            loginGameServiceButton.SetActive(true);
        }
        if (OnSignInFailedEvent != null)
        {
            OnSignInFailedEvent();
        }
    }

    private void OnSignedOut()
    {
        Debug.Log("GameServicesManager::OnSignedOut");
        // Resets the buttons to the signed-out layout: login shown, leaderboard and achievement
        // hidden.
        isSignedInToGameService = false;
        if (loginGameServiceButton)
        {
            loginGameServiceButton.SetActive(true);
        }

        if (achievementButton)
        {
            achievementButton.SetActive(false);
        }
        if (leaderboardButton)
        {
            leaderboardButton.SetActive(false);
        }
        if (OnSignedOutEvent != null)
        {
            OnSignedOutEvent();
        }
    }

    private void OnGamesLoaded()
    {
    }

    private void OnLeaderboardScoresLoaded()
    {
    }

    private void OnScoreSubmitted()
    {
        if (OnScoreSubmittedEvent != null)
        {
            OnScoreSubmittedEvent();
        }
    }

    private void OnLeaderboardMetadataLoaded()
    {
    }

    private void OnAchievementsLoaded()
    {
    }

    private void OnAchievementUpdated()
    {
        if (OnAchievementUpdatedEvent != null)
        {
            OnAchievementUpdatedEvent();
        }
    }

    /// <summary>
    /// Uses leaderboard index 0 on the proxy. When not signed in, it falls back to the one-time
    /// sign-in prompt, and the score itself is neither kept nor sent.
    /// </summary>
    public void SubmitScore(int score)
    {
        Debug.Log("GameServicesManager SubmitScore isSignedInToGameService=" + isSignedInToGameService);
        if (gameServiceProxy)
        {
            if (isSignedInToGameService)
            {
                Debug.Log("GameServicesManager::SubmitScore of " + score);
                gameServiceProxy.SubmitScore(score, 0);
            }
            else
            {
                PromptToLoginOnceToSubmitScore();
            }
        }
    }

    /// <summary>
    /// The flag is set after the first call whether or not sign-in happens, so the prompt appears
    /// at most once per device. The first signed-out submission calls SignIn, and every later one
    /// does nothing. Without a proxy the flag is left unset.
    /// </summary>
    public void PromptToLoginOnceToSubmitScore()
    {
        if (gameServiceProxy)
        {
            bool hasPromptedToLoginToSubmitScore = PlayerPrefs.GetInt("hasPromptedToLoginToSubmitScore", 0) == 1;
            if (!hasPromptedToLoginToSubmitScore)
            {
                gameServiceProxy.SignIn();
            }
            PlayerPrefs.SetInt("hasPromptedToLoginToSubmitScore", 1);
        }
    }

    public void SubmitScore(int score, string leaderboardId)
    {
        Debug.Log("GameServicesManager SubmitScore gameServiceProxy=" + gameServiceProxy + " isSignedInToGameService=" + isSignedInToGameService);
        if (gameServiceProxy)
        {
            Debug.Log("SubmitScore " + score + " to " + leaderboardId);
            if (isSignedInToGameService)
            {
                gameServiceProxy.SubmitScore(score, leaderboardId);
            }
            else
            {
                PromptToLoginOnceToSubmitScore();
            }
        }
    }

    public void UnlockAchievement(string achievementId)
    {
        if (gameServiceProxy && isSignedInToGameService)
        {
            gameServiceProxy.UnlockAchievement(achievementId);
        }
    }

    /// <summary>
    /// Thresholds are cumulative: a score of 35 unlocks the 10, 20 and 30 entries, while a score of
    /// 9 unlocks none. Entries already unlocked are requested again on each call.
    /// </summary>
    public void SubmiAchievement(int score)
    {
        if (gameServiceProxy && isSignedInToGameService)
        {
            if (score >= 10)
            {
                gameServiceProxy.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_10");
            }
            if (score >= 20)
            {
                gameServiceProxy.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_20");
            }
            if (score >= 30)
            {
                gameServiceProxy.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_30");
            }
            if (score >= 50)
            {
                gameServiceProxy.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_50");
            }
            if (score >= 100)
            {
                gameServiceProxy.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SCORE_100");
            }
        }
    }

    /// <summary>
    /// Also reached from Start's delayed Invoke, so the click sound plays on automatic sign-in too.
    /// Hiding the login button here relies on OnSignInSucceeded or OnSignInFailed to show it again.
    /// When already signed in, this only refreshes the buttons.
    /// </summary>
    public void OnLoginButtonClicked()
    {
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        Debug.Log("GameServiceManager::OnLoginButtonClicked gameServiceProxy=" + gameServiceProxy + " isSignedInToGameService=" + isSignedInToGameService);
        if (!isSignedInToGameService)
        {
            loginGameServiceButtonWasClicked = true;
            if (loginGameServiceButton)
            {
                loginGameServiceButton.SetActive(false);
            }
            if (gameServiceProxy)
            {
                gameServiceProxy.SignIn();
            }
        }
        else
        {
            OnSignInSucceeded();
        }
    }

    public void OnLogoutButtonClicked()
    {
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        Debug.Log("GameServiceManager::OnLogoutButtonClicked gameServiceProxy=" + gameServiceProxy + " isSignedInToGameService=" + isSignedInToGameService);
        if (isSignedInToGameService)
        {
            loginGameServiceButtonWasClicked = false;
            if (loginGameServiceButton)
            {
                // Hidden until OnSignedOut shows it again.
                loginGameServiceButton.SetActive(false);
            }
            if (gameServiceProxy)
            {
                gameServiceProxy.SignOut();
            }
        }
        // Cleared even when not signed in, so the next launch does not sign in automatically.
        PlayerPrefs.SetInt("hasSignedInToGameService", 0);
    }

    public void OnLeaderboardButtonClicked()
    {
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        Debug.Log("GameServiceManager::OnLeaderboardButtonClicked gameServiceProxy=" + gameServiceProxy + " isSignedInToGameService=" + isSignedInToGameService);
        if (gameServiceProxy)
        {
            // When signed out, the click starts sign-in instead of opening the leaderboard, and
            // the player must click again after success.
            if (!isSignedInToGameService)
            {
                gameServiceProxy.SignIn();
            }
            else
            {
                gameServiceProxy.ShowLeaderboard();
            }
        }
    }

    public void OnAchievementButtonClicked()
    {
        SoundFxManager.GetInstance().Play(SoundFxManager.GetInstance().buttonClickSound);
        Debug.Log("GameServiceManager::OnAchievementButtonClicked gameServiceProxy=" + gameServiceProxy + " isSignedInToGameService=" + isSignedInToGameService);
        if (gameServiceProxy)
        {
            if (!isSignedInToGameService)
            {
                gameServiceProxy.SignIn();
            }
            else
            {
                gameServiceProxy.ShowAchievement();
            }
        }
    }

    /// <summary>
    /// Raised by the private handlers above. Subscribers get no arguments and must query IsSignedIn
    /// for the current state.
    /// </summary>
    public event GameServiceManagerEvent OnSignInSucceededEvent;
    public event GameServiceManagerEvent OnSignInFailedEvent;
    public event GameServiceManagerEvent OnSignedOutEvent;
    public event GameServiceManagerEvent OnScoreSubmittedEvent;
    public event GameServiceManagerEvent OnAchievementUpdatedEvent;

    private static GameServicesManager mInstance;
}
