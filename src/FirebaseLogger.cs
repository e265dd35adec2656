/*
 * Reports gameplay, purchase, ad and settings events to Firebase Analytics as named events with
 * key-value parameters, as an IApplicationLogger. Each reporting method builds its parameter array
 * when it is called, usually a device identifier, a tick-based timestamp and the event's own data,
 * then checks Unity's internet reachability flag. If the device reports a network, the event goes
 * straight to FirebaseAnalytics.LogEvent. If it reports NotReachable, the name and parameters are
 * stored as an OfflineLog in an in-memory list instead. SendOfflineLogs later replays that list
 * oldest first and empties it, so a caller has to invoke it once connectivity returns. The two
 * conversion methods skip both the timestamp and the queue.
 */
using Assets.Scripts.Config;
using Firebase;
using Firebase.Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Standart pay attention, the parameters limitation is 25!!
/// Check https://firebase.google.com/docs/reference/cpp/class/firebase/analytics/parameter#Parameter
/// for details.
/// </summary>
public class FirebaseLogger : IApplicationLogger
{
    /// <summary>
    /// Creates the empty queue here, so SendOfflineLogs and the offline branches of every event
    /// method can use it without a null check.
    /// </summary>
    public FirebaseLogger()
    {
        offlineLogs = new List<OfflineLog>();
    }

    /// <summary>
    /// Holds the events recorded while Application.internetReachability was NotReachable, in the
    /// order they happened. The list belongs to this object alone, so each FirebaseLogger instance
    /// keeps its own queue, and nothing in this class writes it to storage.
    /// </summary>
    private List<OfflineLog> offlineLogs;

    /// <summary>
    /// Replays the queued events and empties the queue. No method in this class calls it, so queued
    /// events are sent only when some caller invokes it after connectivity returns. Each queued
    /// parameter array was built when its event occurred, so the replayed timeStamp values show the
    /// original time, not the time of sending.
    /// </summary>
    public void SendOfflineLogs()
    {
        // While still offline, the queue is left as it is, so the same events can be tried again
        // on a later call.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        // Entries go out oldest first, each with the event name and parameter array it was queued
        // with.
        foreach (var offlineLog in offlineLogs)
        {
            FirebaseAnalytics.LogEvent(offlineLog.EventName, offlineLog.Parameters);
        }

        // Clearing only after the loop keeps the list unchanged while it is enumerated. If a
        // LogEvent call throws partway through, this line is not reached, and every entry stays
        // queued for the next call, including entries already passed to Firebase.
        offlineLogs.Clear();
    }

    #region Methods

    /// <summary>
    /// Reports a car purchase with the car id, the progress level and the coin balance. The
    /// progress key is spelled curremtMaxLevelID here, as in ColorPurchased and TakePhoto, while
    /// the other methods use currentMaxLevelID. The key text is the name Firebase records, so
    /// changing it would split the data across two names.
    /// </summary>
    public void CarPurchased(int car_id, int curremtMaxLevelID, int totalCoinAmount)
    {
        // timeStamp counts 100-nanosecond ticks since 1970-01-01 UTC, not seconds or milliseconds:
        // an event one second after that moment gives 10,000,000. The int arguments bind to the
        // long Parameter constructor.
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("curremtMaxLevelID", curremtMaxLevelID),
            new Firebase.Analytics.Parameter("totalCoinAmount", totalCoinAmount)
        };
        // Unity reports only whether a network route exists, not whether Firebase can be reached.
        // Any value other than NotReachable, whether carrier data or local area network, sends the
        // event at once.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("carPurchased", parameters);
        }
        else
        {
            // Offline, the same event name and the already built parameters are kept, so
            // SendOfflineLogs can replay them unchanged. The name string has to match the one in
            // the online branch, or the two paths would report different events.
            offlineLogs.Add(new OfflineLog("carPurchased", parameters));
        }
    }

    /// <summary>
    /// Reports reaching a checkpoint with the level, car and checkpoint ids, using the same
    /// send-or-queue pattern as CarPurchased.
    /// </summary>
    public void CheckpointPassed(int level_id, int car_id, int checkpoint_id)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("checkpoint_id", checkpoint_id)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("checkpointPassed", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("checkpointPassed", parameters));
        }
    }

    /// <summary>
    /// Sends seven parameters: device id, timestamp, level, car, progress level, coin balance and
    /// price. The currentMaxLevelId argument is sent under the key currentMaxLevelID.
    /// </summary>
    public void CheckpointPurchased(int level_id, int car_id, int currentMaxLevelId, int totalCoinAmount, int price)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("currentMaxLevelID", currentMaxLevelId),
            new Firebase.Analytics.Parameter("totalCoinAmount", totalCoinAmount),
            new Firebase.Analytics.Parameter("price", price)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("checkpointPurchased", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("checkpointPurchased", parameters));
        }
    }

    /// <summary>
    /// Reports a retry from a checkpoint. It has no checkpoint id; only the level, car and progress
    /// level identify it.
    /// </summary>
    public void CheckpointRetry(int level_id, int car_id, int currentMaxLevelId)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("currentMaxLevelID", currentMaxLevelId)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("checkpointRetry", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("checkpointRetry", parameters));
        }
    }

    /// <summary>
    /// The payload matches CheckpointPassed exactly, so only the event name tells a video click
    /// apart from a pass.
    /// </summary>
    public void CheckpointVideoClicked(int level_id, int car_id, int checkpoint_id)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("checkpoint_id", checkpoint_id)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("checkpointVideoClicked", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("checkpointVideoClicked", parameters));
        }
    }

    /// <summary>
    /// color_id is a string, so it goes through the string Parameter constructor, unlike the int
    /// car_id in CarPurchased. The progress key uses the curremtMaxLevelID spelling.
    /// </summary>
    public void ColorPurchased(string color_id, int curremtMaxLevelID, int totalCoinAmount)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("color_id", color_id),
            new Firebase.Analytics.Parameter("curremtMaxLevelID", curremtMaxLevelID),
            new Firebase.Analytics.Parameter("totalCoinAmount", totalCoinAmount)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("colorPurchased", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("colorPurchased", parameters));
        }
    }

    /// <summary>
    /// The in-game and main-menu controller events send the same three parameters. The event name
    /// is the only record of where the change was made.
    /// </summary>
    public void ControllerSettingsChangedInGame(string controllerType)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("controllerType", controllerType)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("controllerSettingsChangedInGame", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("controllerSettingsChangedInGame", parameters));
        }
    }

    /// <summary>
    /// Same payload as ControllerSettingsChangedInGame, under the main-menu event name.
    /// </summary>
    public void ControllerSettingsChangedMainMenu(string controllerType)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("controllerType", controllerType)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("controllerSettingsChangedMainMenu", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("controllerSettingsChangedMainMenu", parameters));
        }
    }

    /// <summary>
    /// Records an interstitial shown after a failed level. Besides the device id and timestamp, it
    /// carries only the level id.
    /// </summary>
    public void FailGameInterstitialSeen(int level_id)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("failGameInterstitialSeen", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("failGameInterstitialSeen", parameters));
        }
    }

    /// <summary>
    /// Same three parameters as FailGameInterstitialSeen, under its own event name.
    /// </summary>
    public void EndGameInterstitialSeen(int level_id)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("endGameInterstitialSeen", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("endGameInterstitialSeen", parameters));
        }
    }

    /// <summary>
    /// Reports a daily gift claim with the day number, progress level and coin balance. The
    /// progress key is spelled currentMaxLevelID here.
    /// </summary>
    public void GiftClaimed(int day_id, int currentMaxLevelID, int totalCoinAmount)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("day_id", day_id),
            new Firebase.Analytics.Parameter("currentMaxLevelID", currentMaxLevelID),
            new Firebase.Analytics.Parameter("totalCoinAmount", totalCoinAmount)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("giftClaimed", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("giftClaimed", parameters));
        }
    }

    /// <summary>
    /// value is an int here, unlike the float value of the volume events, so it is sent as a whole
    /// number through the long constructor.
    /// </summary>
    public void LanguageSettingsChangedInGame(int value)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("value", value)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("languageSettingsChangedInGame", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("languageSettingsChangedInGame", parameters));
        }
    }

    /// <summary>
    /// Same payload as LanguageSettingsChangedInGame; only the event name records that the change
    /// happened in the main menu.
    /// </summary>
    public void LanguageSettingsChangedMainMenu(int value)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("value", value)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("languageSettingsChangedMainMenu", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("languageSettingsChangedMainMenu", parameters));
        }
    }

    /// <summary>
    /// Sends a milestone event only for levels 1, 5 and 18. For example, level_id 5 logs
    /// level5Completed, and level_id 2 logs nothing. These events carry no timestamp and bypass
    /// both the reachability check and the offline queue, so they go to LogEvent even while
    /// offline.
    /// </summary>
    public void LevelCompletedConversion(int level_id)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier)
        };
        // A value with no matching case leaves the switch without logging anything, so a new
        // milestone needs a new case here.
        switch (level_id)
        {
            case 1:
                FirebaseAnalytics.LogEvent("level1Completed", parameters);
                break;
            case 5:
                FirebaseAnalytics.LogEvent("level5Completed", parameters);
                break;
            case 18:
                FirebaseAnalytics.LogEvent("level18Completed", parameters);
                break;
        }
    }

    /// <summary>
    /// Reports a failed run with thirteen parameters, the largest payload in the class and under
    /// the limit given in the class summary. reason and controllerType are strings sent exactly as
    /// the caller passes them. duration is a float and goes through the double constructor.
    /// </summary>
    public void LevelFail(int level_id, string reason, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected,
                          int goldGained, int star, string controllerType)
    {
        // level_prefix is read from GameConfig.LevelPrefix each time an event is built. A later
        // change to it affects only later events, not ones already queued.
        Parameter[] parameters =
            {
                new Firebase.Analytics.Parameter("deviceUniqueIdentifier",SystemInfo.deviceUniqueIdentifier),
                new Firebase.Analytics.Parameter("timeStamp",DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).Ticks),
                new Firebase.Analytics.Parameter("level_id",level_id),
                new Firebase.Analytics.Parameter("level_prefix",GameConfig.LevelPrefix),
                new Firebase.Analytics.Parameter("reason",reason),
                new Firebase.Analytics.Parameter("car_id",car_id),
                new Firebase.Analytics.Parameter("duration",duration),
                new Firebase.Analytics.Parameter("coinTarget",coinTarget),
                new Firebase.Analytics.Parameter("coinCollected",coinCollected),
                new Firebase.Analytics.Parameter("timerCollected",timerCollected),
                new Firebase.Analytics.Parameter("goldGained",goldGained),
                new Firebase.Analytics.Parameter("star",star),
                new Firebase.Analytics.Parameter("controllerType",controllerType),
            };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("levelFail", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("levelFail", parameters));
        }
    }

    /// <summary>
    /// Sends the same fields as LevelFail except reason, twelve parameters in all, for a run left
    /// through the main menu.
    /// </summary>
    public void LevelQuitMainMenu(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected,
                                  int goldGained, int star, string controllerType)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("level_prefix", GameConfig.LevelPrefix),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("duration", duration),
            new Firebase.Analytics.Parameter("coinTarget", coinTarget),
            new Firebase.Analytics.Parameter("coinCollected", coinCollected),
            new Firebase.Analytics.Parameter("timerCollected", timerCollected),
            new Firebase.Analytics.Parameter("goldGained", goldGained),
            new Firebase.Analytics.Parameter("star", star),
            new Firebase.Analytics.Parameter("controllerType", controllerType),
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("levelQuitMainMenu", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("levelQuitMainMenu", parameters));
        }
    }

    /// <summary>
    /// The payload is identical to LevelQuitMainMenu's; the event name alone separates a restart
    /// from a quit.
    /// </summary>
    public void LevelRestart(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected,
                             int goldGained, int star, string controllerType)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("level_prefix", GameConfig.LevelPrefix),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("duration", duration),
            new Firebase.Analytics.Parameter("coinTarget", coinTarget),
            new Firebase.Analytics.Parameter("coinCollected", coinCollected),
            new Firebase.Analytics.Parameter("timerCollected", timerCollected),
            new Firebase.Analytics.Parameter("goldGained", goldGained),
            new Firebase.Analytics.Parameter("star", star),
            new Firebase.Analytics.Parameter("controllerType", controllerType)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("levelRestart", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("levelRestart", parameters));
        }
    }

    /// <summary>
    /// Start-of-run event with seven parameters. type is a caller-supplied string sent as is,
    /// alongside the level prefix read from GameConfig.
    /// </summary>
    public void LevelStart(int level_id, string type, int car_id, string controllerType)
    {
        Parameter[] parameters =
            {
                new Firebase.Analytics.Parameter("deviceUniqueIdentifier",SystemInfo.deviceUniqueIdentifier),
                new Firebase.Analytics.Parameter("timeStamp",DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).Ticks),
                new Firebase.Analytics.Parameter("level_id",level_id),
                new Firebase.Analytics.Parameter("level_prefix",GameConfig.LevelPrefix),
                new Firebase.Analytics.Parameter("type",type),
                new Firebase.Analytics.Parameter("car_id",car_id),
                new Firebase.Analytics.Parameter("controllerType",controllerType),
            };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("levelStart", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("levelStart", parameters));
        }
    }

    /// <summary>
    /// Reports a finished run with the same twelve fields as LevelQuitMainMenu, then triggers the
    /// level milestone check.
    /// </summary>
    public void LevelSuccess(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected,
                             int goldGained, int star, string controllerType)
    {
        Parameter[] parameters =
            {
                new Firebase.Analytics.Parameter("deviceUniqueIdentifier",SystemInfo.deviceUniqueIdentifier),
                new Firebase.Analytics.Parameter("timeStamp",DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).Ticks),
                new Firebase.Analytics.Parameter("level_id",level_id),
                new Firebase.Analytics.Parameter("level_prefix",GameConfig.LevelPrefix),
                new Firebase.Analytics.Parameter("car_id",car_id),
                new Firebase.Analytics.Parameter("duration",duration),
                new Firebase.Analytics.Parameter("coinTarget",coinTarget),
                new Firebase.Analytics.Parameter("coinCollected",coinCollected),
                new Firebase.Analytics.Parameter("timerCollected",timerCollected),
                new Firebase.Analytics.Parameter("goldGained",goldGained),
                new Firebase.Analytics.Parameter("star",star),
                new Firebase.Analytics.Parameter("controllerType",controllerType),
            };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("levelSuccess", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("levelSuccess", parameters));
        }

        // Runs after levelSuccess has been logged or queued. Because LevelCompletedConversion
        // never queues, an offline device sends the milestone event to LogEvent at once while
        // levelSuccess waits in offlineLogs, so after replay the two can arrive in the opposite
        // order.
        LevelCompletedConversion(level_id); // Retention Analysis Parameters
    }

    /// <summary>
    /// Unlike the other queued events, this one has no timeStamp, so a queued heatmap entry carries
    /// no record of when it happened. current_time and rem_time are floats sent as doubles, and
    /// fail_pos is a string whose format the caller sets.
    /// </summary>
    public void HeatmapEvent(int level_id, int car_id, string fail_pos, float current_time, float rem_time)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("fail_pos", fail_pos),
            new Firebase.Analytics.Parameter("current_time", current_time),
            new Firebase.Analytics.Parameter("rem_time", rem_time)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("heatmapEvent", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("heatmapEvent", parameters));
        }
    }

    public void LikedOurGameClicked(Boolean clicked)
    {
        // The bool is converted with ToString, so Firebase receives the text True or False rather
        // than a number.
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970, 1,1)).Ticks),
            new Firebase.Analytics.Parameter("clicked", clicked.ToString())
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("likedOurGameClicked", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("likedOurGameClicked", parameters));
        }
    }

    /// <summary>
    /// Reports a rewarded video click in the main menu with the coin balance and progress level.
    /// There is no level or car id, since no run is in progress.
    /// </summary>
    public void MainMenuRewardedVideoClicked(int totalCoinAmount, int currentMaxLevelID)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).Ticks),
            new Firebase.Analytics.Parameter("totalCoinAmount", totalCoinAmount),
            new Firebase.Analytics.Parameter("currentMaxLevelID",currentMaxLevelID)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("mainMenuRewardedVideoClicked", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("mainMenuRewardedVideoClicked", parameters));
        }
    }

    /// <summary>
    /// Same three parameters as the other interstitial events, under the pause event name.
    /// </summary>
    public void PauseGameInterstitialSeen(int level_id)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("pauseGameInterstitialSeen", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("pauseGameInterstitialSeen", parameters));
        }
    }

    /// <summary>
    /// Works like LevelCompletedConversion: it sends a fixed event only for days 1, 7, 14 and 28,
    /// with the device id alone and no offline queue. For example, days 7 logs d7Retention and days
    /// 3 logs nothing. The day count comes from the caller; this method does not compute it.
    /// </summary>
    public void RetentionConversion(int days)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier)
        };
        switch (days)
        {
            case 1:
                FirebaseAnalytics.LogEvent("d1Retention", parameters);
                break;
            case 7:
                FirebaseAnalytics.LogEvent("d7Retention", parameters);
                break;
            case 14:
                FirebaseAnalytics.LogEvent("d14Retention", parameters);
                break;
            case 28:
                FirebaseAnalytics.LogEvent("d28Retention", parameters);
                break;
        }
    }

    /// <summary>
    /// Sends the same three event fields as CarPurchased, including the curremtMaxLevelID key.
    /// </summary>
    public void TakePhoto(int car_id, int curremtMaxLevelID, int totalCoinAmount)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter("timeStamp", DateTime.UtcNow.Subtract(new DateTime(1970,1,1)).Ticks),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("curremtMaxLevelID", curremtMaxLevelID),
            new Firebase.Analytics.Parameter("totalCoinAmount", totalCoinAmount)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("takePhoto", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("takePhoto", parameters));
        }
    }

    /// <summary>
    /// Reports that a run's timer ran out, with level, car and progress level under the
    /// currentMaxLevelID key.
    /// </summary>
    public void TimeIsUp(int level_id, int car_id, int currentMaxLevelId)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter ("timeStamp", DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("currentMaxLevelID", currentMaxLevelId)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("timeIsUp", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("timeIsUp", parameters));
        }
    }

    /// <summary>
    /// Same payload as TimeIsUp; only the event name marks the retry.
    /// </summary>
    public void TimeIsUpRetry(int level_id, int car_id, int currentMaxLevelId)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter ("timeStamp", DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("currentMaxLevelID", currentMaxLevelId)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("timeIsUpRetry", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("timeIsUpRetry", parameters));
        }
    }

    /// <summary>
    /// Same seven-parameter layout as CheckpointPurchased, so price and coin balance for time
    /// purchases line up with checkpoint purchases in Firebase.
    /// </summary>
    public void TimeIsUpTimePurchased(int level_id, int car_id, int currentMaxLevelId, int totalCoinAmount, int price)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter ("timeStamp", DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
            new Firebase.Analytics.Parameter("currentMaxLevelID", currentMaxLevelId),
            new Firebase.Analytics.Parameter("totalCoinAmount", totalCoinAmount),
            new Firebase.Analytics.Parameter("price", price)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("timeIsUpTimePurchased", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("timeIsUpTimePurchased", parameters));
        }
    }

    /// <summary>
    /// Has only four parameters: no progress level or coin data is sent for a video watch.
    /// </summary>
    public void TimeIsUpVideoWatch(int level_id, int car_id)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter ("timeStamp", DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("level_id", level_id),
            new Firebase.Analytics.Parameter("car_id", car_id),
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("timeIsUpVideoWatch", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("timeIsUpVideoWatch", parameters));
        }
    }

    /// <summary>
    /// value is a float and goes through the double constructor, so fractional volume levels keep
    /// their fractional part.
    /// </summary>
    public void VolumeSettingsChangedInGame(float value)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter ("timeStamp", DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("value", value)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("volumeSettingsChangedInGame", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("volumeSettingsChangedInGame", parameters));
        }
    }

    /// <summary>
    /// Same payload as VolumeSettingsChangedInGame, under the main-menu event name.
    /// </summary>
    public void VolumeSettingsChangedMainMenu(float value)
    {
        Parameter[] parameters = {
            new Firebase.Analytics.Parameter("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier),
            new Firebase.Analytics.Parameter ("timeStamp", DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).Ticks),
            new Firebase.Analytics.Parameter("value", value)
        };
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseAnalytics.LogEvent("volumeSettingsChangedMainMenu", parameters);
        }
        else
        {
            offlineLogs.Add(new OfflineLog("volumeSettingsChangedMainMenu", parameters));
        }
    }

    #endregion Methods
}
