/*
 * Fans each analytics event out to a fixed set of loggers that implement the same interface, so
 * callers use one IApplicationLogger while each backend receives an identical call. The backend
 * array is built in the post-construct hook, not in the constructor. Every forwarding method walks
 * that array in index order, Firebase first and then Facebook. Arguments pass through unchanged;
 * nothing here filters, converts or aggregates them.
 */
using strange.extensions.injector.api;

public class ApplicationLogger : IApplicationLogger 
{
	/// <summary>
	/// Null until OnPostConstruct runs, so any forwarding method called before that throws a
	/// NullReferenceException at its foreach. After the hook it holds exactly two entries.
	/// </summary>
	private IApplicationLogger[] loggingServices;

	/// <summary>
	/// Left empty so the injector can create the instance; the backends are set up in
	/// OnPostConstruct instead.
	/// </summary>
	public ApplicationLogger(){}
	/// <summary>
	/// The StrangeIoC injector calls this after construction and injection, and only from then on
	/// may the forwarding methods be used. Calling it again replaces both backends with new
	/// instances.
	/// </summary>
	[PostConstruct]
	public void OnPostConstruct()
	{
		// The array size must match the number of assignments below, because a larger size would
		// leave null slots that throw on the first forwarded call.
		loggingServices = new IApplicationLogger[2];
		loggingServices [0] = new FirebaseLogger ();
		loggingServices [1] = new FacebookAppLogger ();
	}


	/// <summary>
	/// Each backend sends its own stored events. With no try/catch, an exception from the Firebase
	/// logger stops the Facebook logger from being reached.
	/// </summary>
	public void SendOfflineLogs(){
		foreach (var loggingService in loggingServices) {
			loggingService.SendOfflineLogs ();
		}
	}
	/// <summary>
	/// Same pattern as every method below: one call per backend in array order, with arguments
	/// passed as received and no error handling, so the first backend's failure skips the second.
	/// </summary>
	public void CarPurchased(int car_id, int curremtMaxLevelID, int totalCoinAmount){
		foreach (var loggingService in loggingServices) {
			loggingService.CarPurchased (car_id, curremtMaxLevelID, totalCoinAmount);
		}
	}

	public void CheckpointPassed(int level_id, int car_id, int checkpoint_id){
		foreach (var loggingService in loggingServices) {
			loggingService.CheckpointPassed (level_id, car_id, checkpoint_id);
		}
	}

	public void CheckpointVideoClicked(int level_id, int car_id, int checkpoint_id){
		foreach (var loggingService in loggingServices) {
			loggingService.CheckpointVideoClicked (level_id, car_id, checkpoint_id);
		}
	}

	public void ColorPurchased(string color_id, int curremtMaxLevelID, int totalCoinAmount){
		foreach (var loggingService in loggingServices) {
			loggingService.ColorPurchased (color_id, curremtMaxLevelID, totalCoinAmount);
		}
	}

	public void ControllerSettingsChangedInGame(string controllerType){
		foreach (var loggingService in loggingServices) {
			loggingService.ControllerSettingsChangedInGame (controllerType);
		}
	}

	public void ControllerSettingsChangedMainMenu(string controllerType){
		foreach (var loggingService in loggingServices) {
			loggingService.ControllerSettingsChangedMainMenu (controllerType);
		}
	}

	public void EndGameInterstitialSeen(int level_id){
		foreach (var loggingService in loggingServices) {
			loggingService.EndGameInterstitialSeen (level_id);
		}
	}

	public void FailGameInterstitialSeen(int level_id){
		foreach (var loggingService in loggingServices) {
			loggingService.FailGameInterstitialSeen (level_id);
		}
	}

	public void GiftClaimed(int day_id, int currentMaxLevelID, int totalCoinAmount){
		foreach (var loggingService in loggingServices) {
			loggingService.GiftClaimed (day_id, currentMaxLevelID, totalCoinAmount);
		}
	}

	public void LanguageSettingsChangedInGame(int value){
		foreach (var loggingService in loggingServices) {
			loggingService.LanguageSettingsChangedInGame (value);
		}
	}

	public void LanguageSettingsChangedMainMenu(int value){
		foreach (var loggingService in loggingServices) {
			loggingService.LanguageSettingsChangedMainMenu (value);
		}
	}

	/// <summary>
	/// The reason and controllerType strings are forwarded as given, including null or empty
	/// values; any check on them is left to each backend.
	/// </summary>
	public void LevelFail(int level_id, string reason, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained, int star, string controllerType){
		foreach (var loggingService in loggingServices) {
			loggingService.LevelFail (level_id, reason, car_id, duration, coinTarget, coinCollected, timerCollected, goldGained, star, controllerType);
		}
	}

	public void LevelQuitMainMenu(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained, int star, string controllerType){
		foreach (var loggingService in loggingServices) {
			loggingService.LevelQuitMainMenu (level_id, car_id, duration, coinTarget, coinCollected, timerCollected, goldGained, star, controllerType);
		}
	}

	public void LevelRestart(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained, int star, string controllerType){
		foreach (var loggingService in loggingServices) {
			loggingService.LevelRestart (level_id, car_id, duration, coinTarget, coinCollected, timerCollected, goldGained, star, controllerType);
		}
	}

	public void LevelStart(int level_id, string type, int car_id, string controllerType){
		foreach (var loggingService in loggingServices) {
			loggingService.LevelStart (level_id, type, car_id, controllerType);
		}
	}

	public void LevelSuccess(int level_id, int car_id, float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained, int star, string controllerType){
		foreach (var loggingService in loggingServices) {
			loggingService.LevelSuccess (level_id, car_id, duration, coinTarget, coinCollected, timerCollected, goldGained, star, controllerType);
		}
	}

    /// <summary>
    /// The fail position travels as a string and the two times as floats, unchanged, so whatever
    /// format the caller builds reaches both backends.
    /// </summary>
    public void HeatmapEvent(int level_id, int car_id, string fail_pos, float current_time, float rem_time)
    {
        foreach (var loggingService in loggingServices)
        {
            loggingService.HeatmapEvent(level_id, car_id, fail_pos, current_time, rem_time);
        }
    }

	public void LikedOurGameClicked(bool clicked){
		foreach (var loggingService in loggingServices) {
			loggingService.LikedOurGameClicked (clicked);
		}
	}

	public void MainMenuRewardedVideoClicked(int totalCoinAmount, int currentMaxLevelID){
		foreach (var loggingService in loggingServices) {
			loggingService.MainMenuRewardedVideoClicked (totalCoinAmount, currentMaxLevelID);
		}
	}

	public void PauseGameInterstitialSeen(int level_id){
		foreach (var loggingService in loggingServices) {
			loggingService.PauseGameInterstitialSeen (level_id);
		}
	}

	public void TakePhoto(int car_id, int curremtMaxLevelID, int totalCoinAmount){
		foreach (var loggingService in loggingServices) {
			loggingService.TakePhoto (car_id, curremtMaxLevelID, totalCoinAmount);
		}
	}

	public void VolumeSettingsChangedInGame(float value){
		foreach (var loggingService in loggingServices) {
			loggingService.VolumeSettingsChangedInGame (value);
		}
	}

	public void VolumeSettingsChangedMainMenu(float value){
		foreach (var loggingService in loggingServices) {
			loggingService.VolumeSettingsChangedMainMenu (value);
		}
	}

	/// <summary>
	/// The TimeIsUp variants differ only in their arguments: the video-watch event carries no max
	/// level, and the time purchase adds the coin total and the price.
	/// </summary>
	public void TimeIsUp(int level_id, int car_id, int currentMaxLevelId){
		foreach (var loggingService in loggingServices) {
			loggingService.TimeIsUp (level_id, car_id, currentMaxLevelId);
		}
	}

	public void TimeIsUpRetry(int level_id, int car_id, int currentMaxLevelId){
		foreach (var loggingService in loggingServices) {
			loggingService.TimeIsUpRetry (level_id, car_id, currentMaxLevelId);
		}
	}

	public void TimeIsUpVideoWatch(int level_id, int car_id){
		foreach (var loggingService in loggingServices) {
			loggingService.TimeIsUpVideoWatch (level_id, car_id);
		}
	}

	/// <summary>
	/// The price and totalCoinAmount values are forwarded separately, and nothing here subtracts
	/// one from the other, so the caller decides whether the total is taken before or after the
	/// purchase.
	/// </summary>
	public void TimeIsUpTimePurchased(int level_id, int car_id, int currentMaxLevelId, int totalCoinAmount, int price){
		foreach (var loggingService in loggingServices) {
			loggingService.TimeIsUpTimePurchased (level_id, car_id, currentMaxLevelId, totalCoinAmount, price);
		}
	}

	public void CheckpointPurchased(int level_id, int car_id, int currentMaxLevelId, int totalCoinAmount, int price){
		foreach (var loggingService in loggingServices) {
			loggingService.CheckpointPurchased(level_id, car_id, currentMaxLevelId, totalCoinAmount, price);
		}
	}

	public void CheckpointRetry(int level_id, int car_id, int currentMaxLevelId){
		foreach (var loggingService in loggingServices) {
			loggingService.CheckpointRetry(level_id, car_id, currentMaxLevelId);
		}
	}

	public void LevelCompletedConversion(int level_id){
		foreach (var loggingService in loggingServices) {
			loggingService.LevelCompletedConversion(level_id);
		}
	}

	/// <summary>
	/// The days value is forwarded with no range check, so zero or negative values reach both
	/// backends as they are.
	/// </summary>
	public void RetentionConversion(int days){
		foreach (var loggingService in loggingServices) {
			loggingService.RetentionConversion(days);
		}
	}


}
