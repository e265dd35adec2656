/*
 * Defines the analytics calls the game makes, one method per tracked event: level start and
 * outcomes, purchases, rewards, ads, checkpoints, settings changes, time-out choices and
 * conversion milestones. Implementations receive plain values and decide how to record them.
 * SendOfflineLogs is the one call that carries no event data.
 */
using UnityEngine;

public interface IApplicationLogger {
	void LevelStart(int level_id,string type, int car_id,string controllerType);
	/// <summary>
	/// Success, fail, restart and quit all take the same end-of-level figures, so runs can be
	/// compared across outcomes; only LevelFail adds a reason.
	/// </summary>
	void LevelSuccess(int level_id, int car_id,float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained,int star,string controllerType);
	void LevelFail(int level_id, string reason, int car_id,float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained,int star,string controllerType);
	void LevelRestart(int level_id, int car_id,float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained,int star,string controllerType);
	void LevelQuitMainMenu(int level_id, int car_id,float duration, int coinTarget, int coinCollected, int timerCollected, int goldGained,int star,string controllerType);
	void CarPurchased(int car_id,int curremtMaxLevelID, int totalCoinAmount);
	void ColorPurchased(string color_id,int curremtMaxLevelID, int totalCoinAmount);
	void MainMenuRewardedVideoClicked(int totalCoinAmount,int currentMaxLevelID);
	void GiftClaimed(int day_id,int currentMaxLevelID, int totalCoinAmount);
	void TakePhoto(int car_id, int curremtMaxLevelID, int totalCoinAmount);
	void CheckpointPassed(int level_id, int car_id, int checkpoint_id);
	void CheckpointVideoClicked(int level_id, int car_id, int checkpoint_id);
	void FailGameInterstitialSeen(int level_id);
	void EndGameInterstitialSeen(int level_id);
	void PauseGameInterstitialSeen(int level_id);
	/// <summary>
	/// fail_pos arrives as a string, so the caller decides how the position is written.
	/// </summary>
	void HeatmapEvent(int level_id, int car_id, string fail_pos,float current_time,float rem_time);
	void LikedOurGameClicked(bool clicked);

	/// <summary>
	/// Each settings change has a MainMenu and an InGame variant so the two places are logged
	/// apart.
	/// </summary>
	void ControllerSettingsChangedMainMenu(string controllerType);
	void ControllerSettingsChangedInGame(string controllerType);
	void VolumeSettingsChangedMainMenu(float value);
	void VolumeSettingsChangedInGame(float value);
	void LanguageSettingsChangedMainMenu(int value);
	void LanguageSettingsChangedInGame(int value);

	void TimeIsUp(int level_id , int car_id , int currentMaxLevelId);
	void TimeIsUpRetry(int level_id , int car_id, int currentMaxLevelId);
	/// <summary>
	/// The purchase variants also take the player's coin total and the price paid.
	/// </summary>
	void TimeIsUpTimePurchased(int level_id , int car_id , int currentMaxLevelId , int totalCoinAmount,int price);
	void TimeIsUpVideoWatch(int level_id , int car_id);
	void CheckpointRetry(int level_id , int car_id , int currentMaxLevelId);
	void CheckpointPurchased(int level_id , int car_id , int currentMaxLevelId , int totalCoinAmount,int price);

	void LevelCompletedConversion(int level_id);
	void RetentionConversion(int days);


	void SendOfflineLogs();

}
