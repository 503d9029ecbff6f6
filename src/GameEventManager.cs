/*
 * Acts as a static event hub for game flow. Trigger methods update the shared string state and,
 * for ready, demo, start and restart, stamp timeWhenGameActionStarted before raising the matching
 * event. A separate wait list counts objects reporting start-up and announces when none remain.
 */
using System.Collections;
using UnityEngine;

public class GameEventManager {

    public static bool dialogIsVisible = false;

    public static string GameStateStartingUp = "GameStateStartingUp";
    public static string GameStateReadyToStart = "GameStateReadyToStart";
    public static string GameStateGenerating = "GameStateGenerating";
    public static string GameStatePlaying = "GameStatePlaying";
    public static string GameStatePaused = "GameStatePaused";
    public static string GameStateGameOverLost = "GameStateGameOverLost";

    public static string GameStateSolving = "GameStateSolving";
    public static string GameStateGameOverWin = "GameStateGameOverWin";
    /// <summary>
    /// Begins in GameStateGenerating, not GameStateStartingUp.
    /// </summary>
    public static string state = GameStateGenerating;
    public static float timeSinceLastClick = 0.0f;

    /// <summary>
    /// Set from Time.time by the ready, demo, start and restart triggers; game-over triggers leave
    /// it unchanged.
    /// </summary>
    public static float timeWhenGameActionStarted = 0.0f;


    public delegate void GameEvent();
    public delegate void GameMessage(string message);

    public delegate void MonoStartedEvent(GameObject startedObject);

    public delegate void GameEventShowPopup(string message,AudioClip audioClip);

    /// <summary>
    /// Stays null until AddMonoObjectStartedToWaitFor runs, and TriggerMonoStartedEvent reads Count
    /// without a null check, so at least one add must come before any started event.
    /// </summary>
    public static ArrayList monoStartedEventObjectsToWaitFor = null;

    public static event GameEvent GameOverLost;

    public static event GameEvent GameReadyToStart;
    public static event GameEvent GameDemoStart;

    public static event GameEvent GameStart;
    public static event GameMessage GameMessageHandler;
    public static event GameEvent GameRestart;
    public static event GameEvent BoardCreated;
    public static event GameEvent GameStartingUp;
    public static event GameEvent GameOverWin;
    public static event GameEvent GameInitialize;
    public static event GameEvent GamePause;
    public static event GameEvent GameUnpause;
    public static event MonoStartedEvent MonoStarted;
    public static event MonoStartedEvent MonoAllObjectWaitingHadBeenStarted;
    public static event GameEventShowPopup ShowPopupHandler;
    public static event GameEvent HomeButtonClick;
    public static event GameEvent BackButtonClick;

    public static void ListDelegates() {
        Debug.Log(GameInitialize.GetInvocationList().ToString());
    }

    /// <summary>
    /// Clears seven events and resets dialogIsVisible; subscribers to the other events, such as
    /// GameReadyToStart, GameRestart, BoardCreated and the button clicks, are kept.
    /// </summary>
    public static void RemoveAllDelegates() {
        GameUnpause = null;
        GamePause = null;
        GameInitialize = null;
        GameOverWin = null;
        GameOverLost = null;
        
      
        GameStart = null;
        MonoStarted = null;
        dialogIsVisible = false;
    }

    /// <summary>
    /// Each trigger checks for null because raising an event with no subscribers throws a
    /// NullReferenceException.
    /// </summary>
    public static void TriggerShowPopup(string message,AudioClip sound) {
        if (ShowPopupHandler != null)
            ShowPopupHandler(message,sound);
    }

    public static void TriggerGameReadyToStart() {
        state = GameStateReadyToStart;
        timeWhenGameActionStarted = Time.time;

        if (GameReadyToStart != null)
            GameReadyToStart();
    }

    public static void TriggerGameDemoStart() {
        // Demo start, start and restart all set GameStatePlaying, so listeners cannot tell them
        // apart from state alone.
        state = GameStatePlaying;
        timeWhenGameActionStarted = Time.time;
        if (GameDemoStart != null)
            GameDemoStart();
    }

    public static void AddMonoObjectStartedToWaitFor(GameObject gameObject) {
        if (monoStartedEventObjectsToWaitFor == null)
            monoStartedEventObjectsToWaitFor = new ArrayList();

        monoStartedEventObjectsToWaitFor.Add(gameObject);
    }

    /// <summary>
    /// MonoStarted fires for every call. Then at most one matching entry leaves the list, and the
    /// all-started event fires with a null argument once the list is empty. Example: after adding A
    /// and B, starting A leaves 1 entry and nothing more fires; starting B leaves 0 and the event
    /// fires.
    /// </summary>
    public static void TriggerMonoStartedEvent(GameObject startedObject) {
        if (MonoStarted != null)
            MonoStarted(startedObject);

        for (int i = 0; i < monoStartedEventObjectsToWaitFor.Count; i++) {
            GameObject waitingObject = (GameObject)monoStartedEventObjectsToWaitFor[i];

            if (startedObject == waitingObject) {
                // The break stops the loop right after removal, so a duplicated object needs one
                // call per copy.
                monoStartedEventObjectsToWaitFor.RemoveAt(i);
                break;
            }
        }

        // Using <= 0 means that once the list is empty, every later call, even for an object not
        // waited on, raises the event again.
        if (monoStartedEventObjectsToWaitFor.Count <= 0)
            if (MonoAllObjectWaitingHadBeenStarted != null)
                MonoAllObjectWaitingHadBeenStarted(null);
    }

    public static void TriggerGameMessage(string message) {
        if (GameMessageHandler != null)
            GameMessageHandler(message);
    }

    public static void TriggerBackButtonClick() {
        if (BackButtonClick != null)
            BackButtonClick();
    }

    public static void TriggerHomeButtonClick() {
        if (HomeButtonClick != null)
            HomeButtonClick();
    }

    public static void TriggerGameRestart() {
        state = GameStatePlaying;
        timeWhenGameActionStarted = Time.time;
        if (GameRestart != null)
            GameRestart();
    }

    public static void TriggerGameStart() {
        state = GameStatePlaying;
        timeWhenGameActionStarted = Time.time;
        if (GameStart != null)
            GameStart();
    }

    public static void TriggerGameInitialize() {
        if (GameInitialize != null)
            GameInitialize();
    }

    public static void TriggerGamePause() {
        if (GamePause != null)
            GamePause();
    }

    public static void TriggerGameUnpause() {
        if (GameUnpause != null)
            GameUnpause();
    }

    public static void TriggerBoardCreated() {
        if (BoardCreated != null)
            BoardCreated();
    }

    public static void TriggerGameOverLost() {
        state = GameStateGameOverLost;
        if (GameOverLost != null)
            GameOverLost();
    }

    public static void TriggerGameOverWin() {
        state = GameStateGameOverWin;
        if (GameOverWin != null)
            GameOverWin();
    }
}
