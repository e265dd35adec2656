/*
 * Implements IApplicationLogger by turning each game event into an event name plus a string-keyed
 * parameter dictionary and passing both to FB.LogAppEvent. Most methods start the dictionary with
 * the device identifier and a tick-based timestamp, then add their own arguments, then build the
 * name, often by embedding a level, car, color or day id into it. The class holds no fields, so
 * the methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Config;
using UnityEngine;
using Facebook.Unity;

public class FacebookAppLogger : IApplicationLogger
{
    /// <summary>
    /// Puts the car id in the event name rather than in the parameters, so car_id 4 logs
    /// "car4Purchased" with the max level and coin total attached, and each car gets its own event
    /// name.
    /// </summary>
    public void CarPurchased(int car_id, int curremtMaxLevelID, int totalCoinAmount)
    {
        var parameters = new Dictionary<string, object>();
        // Every method here that logs adds Unity's device identifier under this same key, so
        // events from one device can be matched across all the event names.
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        // Counts 100-nanosecond ticks since the Unix epoch in UTC, not seconds or milliseconds: a
        // moment one second after the epoch gives 10,000,000. The same expression is repeated in
        // most methods below, so anything reading timeStamp must divide by TimeSpan.TicksPerSecond
        // to get seconds.
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["currentMaxLevelID"] = curremtMaxLevelID;
        parameters["totalCoinAmount"] = totalCoinAmount;
        FB.LogAppEvent(string.Format("car{0}Purchased", car_id), null, parameters);
    }

    /// <summary>
    /// The level id becomes part of the name, so level 2 logs "checkpointPassed2", while the car
    /// and checkpoint ids are sent as parameters.
    /// </summary>
    public void CheckpointPassed(int level_id, int car_id, int checkpoint_id)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["car_id"] = car_id;
        parameters["checkpoint_id"] = checkpoint_id;
        FB.LogAppEvent(string.Format("checkpointPassed{0}", level_id), null, parameters);
    }

    /// <summary>
    /// Follows the CheckpointPassed naming with the "checkpointPurchased" prefix. Price and
    /// totalCoinAmount are logged exactly as passed, so whether the total is taken before or after
    /// paying depends on the caller.
    /// </summary>
    public void CheckpointPurchased(int level_id, int car_id, int currentMaxLevelId, int totalCoinAmount, int price)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["car_id"] = car_id;
        parameters["currentMaxLevelId"] = currentMaxLevelId;
        parameters["totalCoinAmount"] = totalCoinAmount;
        parameters["price"] = price;
        FB.LogAppEvent(string.Format("checkpointPurchased{0}", level_id), null, parameters);
    }

    /// <summary>
    /// Named per level like the other checkpoint events, for example "checkpointRetry7". Unlike
    /// CheckpointPassed it records no checkpoint id, only the car and the player's max level.
    /// </summary>
    public void CheckpointRetry(int level_id, int car_id, int currentMaxLevelId)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["car_id"] = car_id;
        parameters["currentMaxLevelId"] = currentMaxLevelId;
        FB.LogAppEvent(string.Format("checkpointRetry{0}", level_id), null, parameters);
    }

    /// <summary>
    /// The one checkpoint event with a fixed name: the level id travels as a level_id parameter, so
    /// every level reports under "checkpointVideoClicked".
    /// </summary>
    public void CheckpointVideoClicked(int level_id, int car_id, int checkpoint_id)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["level_id"] = level_id;
        parameters["car_id"] = car_id;
        parameters["checkpoint_id"] = checkpoint_id;
        FB.LogAppEvent("checkpointVideoClicked", null, parameters);
    }

    /// <summary>
    /// color_id is a string inserted verbatim into the name, so a color_id of "Blue" logs
    /// "colorBluePurchased". The id is not repeated as a parameter.
    /// </summary>
    public void ColorPurchased(string color_id, int curremtMaxLevelID, int totalCoinAmount)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["currentMaxLevelID"] = curremtMaxLevelID;
        parameters["totalCoinAmount"] = totalCoinAmount;
        FB.LogAppEvent(string.Format("color{0}Purchased", color_id), null, parameters);
    }

    /// <summary>
    /// controllerType is passed through unchanged. This method and
    /// ControllerSettingsChangedMainMenu differ only in their fixed event name, which records where
    /// the change was made.
    /// </summary>
    public void ControllerSettingsChangedInGame(string controllerType)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["controllerType"] = controllerType;
        FB.LogAppEvent("controllerSettingsChangedInGame", null, parameters);
    }

    public void ControllerSettingsChangedMainMenu(string controllerType)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["controllerType"] = controllerType;
        FB.LogAppEvent("controllerSettingsChangedMainMenu", null, parameters);
    }

    /// <summary>
    /// Fixed event name with the level as a parameter. FailGameInterstitialSeen and
    /// PauseGameInterstitialSeen have the same shape and differ only in name.
    /// </summary>
    public void EndGameInterstitialSeen(int level_id)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["level_id"] = level_id;
        FB.LogAppEvent("endGameInterstitialSeen", null, parameters);
    }

    public void FailGameInterstitialSeen(int level_id)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["level_id"] = level_id;
        FB.LogAppEvent("failGameInterstitialSeen", null, parameters);
    }

    /// <summary>
    /// The day id is embedded in the name, so day_id 3 logs "day3GiftClaimed"; no day parameter is
    /// sent.
    /// </summary>
    public void GiftClaimed(int day_id, int currentMaxLevelID, int totalCoinAmount)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["currentMaxLevelID"] = currentMaxLevelID;
        parameters["totalCoinAmount"] = totalCoinAmount;
        FB.LogAppEvent(string.Format("day{0}GiftClaimed", day_id), null, parameters);
    }

    /// <summary>
    /// The int value is logged exactly as passed. The in-game and main-menu language methods differ
    /// only in event name.
    /// </summary>
    public void LanguageSettingsChangedInGame(int value)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["value"] = value;
        FB.LogAppEvent("languageSettingsChangedInGame", null, parameters);
    }

    public void LanguageSettingsChangedMainMenu(int value)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["value"] = value;
        FB.LogAppEvent("languageSettingsChangedMainMenu", null, parameters);
    }

    public void LevelCompletedConversion(int level_id)
    {
        
    }

    /// <summary>
    /// The name is built by concatenation: "level", then GameConfig.LevelPrefix, then the level id
    /// and "Fail", so level 12 gives "level" + prefix + "12Fail". The level id is not also sent as
    /// a parameter, and reason is a field that only the failure event records.
    /// </summary>
    public void LevelFail(int level_id, string reason, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained, int star, string controllerType)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["reason"] = reason;
        parameters["car_id"] = car_id;
        parameters["duration"] = duration;
        parameters["coinTarget"] = coinTarget;
        parameters["coinCollected"] = coinCollected;
        parameters["timerCollected"] = timerCollected;
        parameters["goldGained"] = goldGained;
        parameters["star"] = star;
        parameters["controllerType"] = controllerType;
        FB.LogAppEvent("level" + GameConfig.LevelPrefix + level_id + "Fail", null, parameters);
    }

    /// <summary>
    /// Sends the same metric set as LevelSuccess and LevelRestart under the "QuitMainMenu" suffix.
    /// Unlike LevelFail, there is no reason field.
    /// </summary>
    public void LevelQuitMainMenu(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained, int star, string controllerType)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["duration"] = duration;
        parameters["car_id"] = car_id;
        parameters["duration"] = duration;
        parameters["coinTarget"] = coinTarget;
        parameters["coinCollected"] = coinCollected;
        parameters["timerCollected"] = timerCollected;
        parameters["goldGained"] = goldGained;
        parameters["star"] = star;
        parameters["controllerType"] = controllerType;
        FB.LogAppEvent("level" + GameConfig.LevelPrefix + level_id + "QuitMainMenu", null, parameters);
    }

    /// <summary>
    /// Same parameters as LevelQuitMainMenu; only the "Restart" suffix differs, so the level
    /// outcomes are told apart by event name alone.
    /// </summary>
    public void LevelRestart(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained, int star, string controllerType)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["duration"] = duration;
        parameters["car_id"] = car_id;
        parameters["duration"] = duration;
        parameters["coinTarget"] = coinTarget;
        parameters["coinCollected"] = coinCollected;
        parameters["timerCollected"] = timerCollected;
        parameters["goldGained"] = goldGained;
        parameters["star"] = star;
        parameters["controllerType"] = controllerType;
        FB.LogAppEvent("level" + GameConfig.LevelPrefix + level_id + "Restart", null, parameters);
    }

    /// <summary>
    /// Shares the "level" + prefix + id name stem with the outcome events, ending in "Start". type
    /// and controllerType are caller strings, logged as given.
    /// </summary>
    public void LevelStart(int level_id, string type, int car_id, string controllerType)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["type"] = type;
        parameters["car_id"] = car_id;
        parameters["controllerType"] = controllerType;
        FB.LogAppEvent("level" + GameConfig.LevelPrefix + level_id + "Start", null, parameters);
    }

    /// <summary>
    /// Success counterpart of LevelRestart and LevelQuitMainMenu, with the same parameters and a
    /// "Success" suffix.
    /// </summary>
    public void LevelSuccess(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained, int star, string controllerType)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["duration"] = duration;
        parameters["car_id"] = car_id;
        parameters["duration"] = duration;
        parameters["coinTarget"] = coinTarget;
        parameters["coinCollected"] = coinCollected;
        parameters["timerCollected"] = timerCollected;
        parameters["goldGained"] = goldGained;
        parameters["star"] = star;
        parameters["controllerType"] = controllerType;
        FB.LogAppEvent("level" + GameConfig.LevelPrefix + level_id + "Success", null, parameters);
    }

    /// <summary>
    /// Adds no timeStamp, unlike most methods here; current_time and rem_time describe the moment
    /// instead. The level id is both in the name ("heatmap" + prefix + id + "Event") and in a
    /// parameter. fail_pos arrives as a preformatted string, so its format is up to the caller.
    /// </summary>
    public void HeatmapEvent(int level_id, int car_id, string fail_pos, float current_time, float rem_time)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["level_id"] = level_id;
        parameters["car_id"] = car_id;
        parameters["fail_pos"] = fail_pos;
        parameters["current_time"] = current_time;
        parameters["rem_time"] = rem_time;
        FB.LogAppEvent("heatmap" + GameConfig.LevelPrefix + level_id + "Event", null, parameters);
    }

    /// <summary>
    /// The answer is carried only by the event name, "likedOurGameClickedYes" or
    /// "likedOurGameClickedNo". The parameters hold just the device id and timestamp.
    /// </summary>
    public void LikedOurGameClicked(bool clicked)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        if(clicked)
        {
            FB.LogAppEvent("likedOurGameClickedYes", null, parameters);
        }
        else
        {
            FB.LogAppEvent("likedOurGameClickedNo", null, parameters);
        }
    }

    /// <summary>
    /// Fixed event name. The argument order here is coins first and then level, the reverse of
    /// CarPurchased and GiftClaimed, so callers must not swap them.
    /// </summary>
    public void MainMenuRewardedVideoClicked(int totalCoinAmount, int currentMaxLevelID)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["totalCoinAmount"] = totalCoinAmount;
        parameters["currentMaxLevelID"] = currentMaxLevelID;
        FB.LogAppEvent("mainMenuRewardedVideoClicked", null, parameters);
    }

    public void PauseGameInterstitialSeen(int level_id)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["level_id"] = level_id;
        FB.LogAppEvent("pauseGameInterstitialSeen", null, parameters);
    }

    /// <summary>
    /// Only the milestones 1, 7, 14 and 28 produce an event, named "d1Retention", "d7Retention" and
    /// so on; any other count, such as 3 or 30, logs nothing. No timeStamp is added, so these
    /// events carry only the device id.
    /// </summary>
    public void RetentionConversion(int days)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        switch (days)
        {            
            case 1:
                FB.LogAppEvent("d1Retention", null, parameters);
                break;
            case 7:
                FB.LogAppEvent("d7Retention", null, parameters);
                break;
            case 14:
                FB.LogAppEvent("d14Retention", null, parameters);
                break;
            case 28:
                FB.LogAppEvent("d28Retention", null, parameters);
                break;
            // Other day counts are dropped without error, so a caller may pass every day's count
            // and only the milestones get through.
            default:
                break;
        }
    }

    public void SendOfflineLogs()
    {
       
    }

    /// <summary>
    /// Unlike CarPurchased, the car id is a parameter here and the name "takePhoto" is fixed.
    /// </summary>
    public void TakePhoto(int car_id, int curremtMaxLevelID, int totalCoinAmount)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["car_id"] = car_id;
        parameters["currentMaxLevelID"] = curremtMaxLevelID;
        parameters["totalCoinAmount"] = totalCoinAmount;
        FB.LogAppEvent("takePhoto", null, parameters);
    }

    /// <summary>
    /// The TimeIsUp methods put the level id in the name, so level 5 logs "timeIsUp5", and keep the
    /// car id as a parameter.
    /// </summary>
    public void TimeIsUp(int level_id, int car_id, int currentMaxLevelId)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["car_id"] = car_id;
        parameters["currentMaxLevelId"] = currentMaxLevelId;
        FB.LogAppEvent(string.Format("timeIsUp{0}", level_id), null, parameters);
    }

    /// <summary>
    /// Same shape as TimeIsUp, under the "timeIsUpRetry" prefix.
    /// </summary>
    public void TimeIsUpRetry(int level_id, int car_id, int currentMaxLevelId)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["car_id"] = car_id;
        parameters["currentMaxLevelId"] = currentMaxLevelId;
        FB.LogAppEvent(string.Format("timeIsUpRetry{0}", level_id), null, parameters);
    }

    /// <summary>
    /// Adds price and coin total like CheckpointPurchased; both are logged as passed.
    /// </summary>
    public void TimeIsUpTimePurchased(int level_id, int car_id, int currentMaxLevelId, int totalCoinAmount, int price)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["car_id"] = car_id;
        parameters["currentMaxLevelId"] = currentMaxLevelId;
        parameters["totalCoinAmount"] = totalCoinAmount;
        parameters["price"] = price;
        FB.LogAppEvent(string.Format("timeIsUpTimePurchased{0}", level_id), null, parameters);
    }

    /// <summary>
    /// The smallest payload of the family: only the car id beside the device id and timestamp.
    /// </summary>
    public void TimeIsUpVideoWatch(int level_id, int car_id)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["car_id"] = car_id;
        FB.LogAppEvent(string.Format("timeIsUpVideoWatch{0}", level_id), null, parameters);
    }

    /// <summary>
    /// The float value is logged as passed, so its range follows whatever the caller's volume
    /// control uses. The two volume methods differ only in name.
    /// </summary>
    public void VolumeSettingsChangedInGame(float value)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["value"] = value;
        FB.LogAppEvent("volumeSettingsChangedInGame", null, parameters);
    }

    public void VolumeSettingsChangedMainMenu(float value)
    {
        var parameters = new Dictionary<string, object>();
        parameters["deviceUniqueIdentifier"] = SystemInfo.deviceUniqueIdentifier;
        parameters["timeStamp"] = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).Ticks;
        parameters["value"] = value;
        FB.LogAppEvent("volumeSettingsChangedMainMenu", null, parameters);
    }
    
}
