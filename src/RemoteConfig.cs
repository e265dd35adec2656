/*
 * Keeps the static GameConfig settings in step with Firebase Remote Config. On Start it makes sure
 * Firebase's dependencies are available, registers the current GameConfig values as remote
 * defaults and starts a fetch. A successful fetch is activated and copied back into GameConfig by
 * SetAllKeys. PeriodicCheckForRemoteConfig can also run as a coroutine to copy the active values
 * again every 20 seconds. Because the defaults come from GameConfig, a key with no remote value
 * keeps the value GameConfig held when InitializeFirebase ran.
 */
using Assets.Scripts.Config;
using Firebase;
using Firebase.RemoteConfig;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class RemoteConfig : EventView
{
	/// <summary>
	/// Key-to-default map passed to SetDefaults; its keys must match the names read in SetAllKeys.
	/// Dictionary.Add throws on a duplicate key, so InitializeFirebase can succeed only once per
	/// instance.
	/// </summary>
	public Dictionary<string, object> gameConfig = new Dictionary<string, object>();
	/// <summary>
	/// Starts as UnavailableOther until CheckDependencies reports the real status.
	/// </summary>
	DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
	void Start()
	{
		FirebaseRemoteConfig.Settings = new ConfigSettings
		{
			IsDeveloperMode = false
		};

		dependencyStatus = FirebaseApp.CheckDependencies();
		if (dependencyStatus != DependencyStatus.Available)
		{
			// The continuation runs after FixDependenciesAsync finishes and may run off Unity's
			// main thread. The status is checked again there before initializing.
			FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
			{
				dependencyStatus = FirebaseApp.CheckDependencies();
				if (dependencyStatus == DependencyStatus.Available)
				{
					InitializeFirebase();
				}
				else
				{
					Debug.LogError(
						"Could not resolve all Firebase dependencies: " + dependencyStatus);
				}
			});
		}
		else
		{
			InitializeFirebase();
		}

	}
	void InitializeFirebase()
	{
		// Each default is the value GameConfig holds at this moment, so the built-in values become
		// the fallback for any key the server does not define.
		gameConfig.Add("AccelerometerSensitivity", GameConfig.AccelerometerSensitivity);
		gameConfig.Add("CarRepairPrice", GameConfig.CarRepairPrice);
		gameConfig.Add("MaxCarDamage", GameConfig.MaxCarDamage);
		gameConfig.Add("FixItemRepairValue", GameConfig.FixItemRepairValue);
		gameConfig.Add("ShowRateUsPanelAfterEveryLevel", GameConfig.ShowRateUsPanelAfterEveryLevel);
		gameConfig.Add("StuckTime", GameConfig.StuckTime);
		gameConfig.Add("checkPointContinuePrice", GameConfig.checkPointContinuePrice);
		gameConfig.Add("garageWatchAdCoinPrize", GameConfig.garageWatchAdCoinPrize);
		gameConfig.Add("SteerMaxAngle", GameConfig.SteerMaxAngle);
		gameConfig.Add("TireSteeringMaxAngle", GameConfig.TireSteeringMaxAngle);
		gameConfig.Add("MaxRoadBlurRatio", GameConfig.MaxRoadBlurRatio);
		gameConfig.Add("CountDownWatchPrizeTimeInSeconds", GameConfig.CountDownWatchPrizeTimeInSeconds);
		gameConfig.Add("TimeIsUpContinuePrice", GameConfig.TimeIsUpContinuePrice);
		gameConfig.Add("Star3TimePercent", GameConfig.Star3TimePercent);
		gameConfig.Add("Star2TimePercent", GameConfig.Star2TimePercent);
		gameConfig.Add("Star1TimePercent", GameConfig.Star1TimePercent);
		gameConfig.Add("CoinMultiplier", GameConfig.CoinMultiplier);
		gameConfig.Add("CoinMultiplierPerStar", GameConfig.CoinMultiplierPerStar);
		gameConfig.Add("CoinIncreaseStepByLevel", GameConfig.CoinIncreaseStepByLevel);
		gameConfig.Add("LevelBaseCoin", GameConfig.LevelBaseCoin);
		gameConfig.Add("DefaultControllerType", GameConfig.DefaultControllerType);
		gameConfig.Add("InterstitialOrder", GameConfig.InterstitialOrder);
		gameConfig.Add("RewardedOrder", GameConfig.RewardedOrder);

		// Defaults are registered before the fetch, so GetValue returns them even if no fetch ever
		// succeeds.
		FirebaseRemoteConfig.SetDefaults(gameConfig);
		FetchData();

	}
	public IEnumerator PeriodicCheckForRemoteConfig()
	{

		// Loops until the coroutine is stopped or its MonoBehaviour is destroyed. It never
		// fetches; it only re-reads the values that are already active.
		while (true)
		{
			SetAllKeys();
			yield return new WaitForSeconds(20f);
		}
	}

	// Start a fetch request.
	// FetchAsync only fetches new data if the current data is older than the provided
	// timespan.  Otherwise it assumes the data is "recent enough", and does nothing.
	// By default the timespan is 12 hours.
	public void FetchData()
	{
		Task fetchTask = FirebaseRemoteConfig.FetchAsync();
		// FetchComplete runs as the task continuation, possibly off the main thread, and writes
		// GameConfig from there.
		fetchTask.ContinueWith(FetchComplete);
	}

	void FetchComplete(Task fetchTask)
	{
		// All three task states lead to the same handling; the outcome is judged by
		// Info.LastFetchStatus below.
		if (fetchTask.IsCanceled)
		{

		}
		else if (fetchTask.IsFaulted)
		{

		}
		else if (fetchTask.IsCompleted)
		{

		}
		var info = FirebaseRemoteConfig.Info;
		switch (info.LastFetchStatus)
		{
			case LastFetchStatus.Success:
				// ActivateFetched makes the fetched values the ones GetValue returns, and only
				// then does SetAllKeys copy them. On failure or pending, GameConfig keeps its
				// current values.
				FirebaseRemoteConfig.ActivateFetched();
				SetAllKeys();

				break;
			case LastFetchStatus.Failure:
				switch (info.LastFetchFailureReason)
				{
					case FetchFailureReason.Error:

						break;
					case FetchFailureReason.Throttled:

						break;
				}
				break;
			case LastFetchStatus.Pending:

				break;
		}
	}

	public void SetAllKeys()
	{
		// Numbers come back as double or long and are cast down. A long outside int range wraps in
		// the default unchecked context; for example, 2147483648 becomes -2147483648.
		GameConfig.AccelerometerSensitivity = (float)FirebaseRemoteConfig.GetValue("AccelerometerSensitivity").DoubleValue;
		GameConfig.CarRepairPrice = (int)FirebaseRemoteConfig.GetValue("CarRepairPrice").LongValue;
		GameConfig.MaxCarDamage = (int)FirebaseRemoteConfig.GetValue("MaxCarDamage").LongValue;
		GameConfig.FixItemRepairValue = (int)FirebaseRemoteConfig.GetValue("FixItemRepairValue").LongValue;
		GameConfig.ShowRateUsPanelAfterEveryLevel = (int)FirebaseRemoteConfig.GetValue("ShowRateUsPanelAfterEveryLevel").LongValue;
		GameConfig.StuckTime = FirebaseRemoteConfig.GetValue("StuckTime").DoubleValue;
		GameConfig.checkPointContinuePrice = (int)FirebaseRemoteConfig.GetValue("checkPointContinuePrice").LongValue;
		GameConfig.garageWatchAdCoinPrize = (int)FirebaseRemoteConfig.GetValue("garageWatchAdCoinPrize").LongValue;
		GameConfig.SteerMaxAngle = (float)FirebaseRemoteConfig.GetValue("SteerMaxAngle").DoubleValue;
		GameConfig.TireSteeringMaxAngle = (float)FirebaseRemoteConfig.GetValue("TireSteeringMaxAngle").DoubleValue;
		GameConfig.MaxRoadBlurRatio = (float)FirebaseRemoteConfig.GetValue("MaxRoadBlurRatio").DoubleValue;
		GameConfig.CountDownWatchPrizeTimeInSeconds = (float)FirebaseRemoteConfig.GetValue("CountDownWatchPrizeTimeInSeconds").DoubleValue;
		GameConfig.TimeIsUpContinuePrice = (int)FirebaseRemoteConfig.GetValue("TimeIsUpContinuePrice").LongValue;
		GameConfig.Star3TimePercent = (float)FirebaseRemoteConfig.GetValue("Star3TimePercent").DoubleValue;
		GameConfig.Star2TimePercent = (float)FirebaseRemoteConfig.GetValue("Star2TimePercent").DoubleValue;
		GameConfig.Star1TimePercent = (float)FirebaseRemoteConfig.GetValue("Star1TimePercent").DoubleValue;
		GameConfig.CoinMultiplier = (int)FirebaseRemoteConfig.GetValue("CoinMultiplier").LongValue;
		GameConfig.CoinMultiplierPerStar = (int)FirebaseRemoteConfig.GetValue("CoinMultiplierPerStar").LongValue;
		GameConfig.InterstitialOrder = FirebaseRemoteConfig.GetValue("InterstitialOrder").StringValue;
		GameConfig.RewardedOrder = FirebaseRemoteConfig.GetValue("RewardedOrder").StringValue;
		// -1 is a sentinel meaning keep the current DefaultControllerType. Any other value,
		// including 0, replaces it.
		int defaultControllerType = (int)FirebaseRemoteConfig.GetValue("DefaultControllerType").LongValue;
		if (defaultControllerType != -1)
		{
			GameConfig.DefaultControllerType = defaultControllerType;
		}
		GameConfig.CoinIncreaseStepByLevel = (int)FirebaseRemoteConfig.GetValue("CoinIncreaseStepByLevel").LongValue;
		GameConfig.LevelBaseCoin = (int)FirebaseRemoteConfig.GetValue("LevelBaseCoin").LongValue;
	}
	/// <summary>
	/// Returns FieldInfo descriptors, not values, for the public static fields of the argument's
	/// runtime type. Without FlattenHierarchy, static fields of base types are left out, and a null
	/// obj throws at GetType.
	/// </summary>
	public static FieldInfo[] GetFieldValues(object obj)
	{
		return obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Static);
	}
}
