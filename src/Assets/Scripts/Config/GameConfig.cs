/*
 * Static store of game tuning values: prices, rewards, steering and camera limits, ad durations
 * and star time thresholds, plus level time limits read from JSON. LoadDefaultValues picks a
 * bundled resource by LevelPrefix; LoadABDefaultValues reads a JSON file from a relative directory
 * picked by a variant prefix and creates the directory if it is absent. Both replace LevelTimes,
 * so whichever runs last wins, and LevelTimes stays null until one of them has run.
 */
using System.IO;
using UnityEngine;

namespace Assets.Scripts.Config
{
    public static class GameConfig
    {
        public const string PlayerTag = "Player";

        /// <summary>
        /// Settable only inside this assembly and 0 until then.
        /// </summary>
        public static int StarCoinMultiplier { get; internal set; }
        public static int InitCoinAmount = 5000;

        public static float FuelPrice = 150;

        public static float AccelerometerSensitivity = 0.7f;
        public static float SteerRestoreSpeed = 0.2f;
        public static float SteerMaxAngle = 120f;
        public static float TireSteeringMaxAngle = 24f;
        public static float TireMaxAngle = 38f;
        public static float CameraOrbitSpeed = 6f;

        // Car controller tuning that the extra settings screen (VehicleSettingsController) shows and edits.
        public static float MaxSpeedForward = 20f;
        public static float TireSteeringMinAngle = 10f;
        public static float ButtonSensivity = 1f;
        public static float TireRestorationFactor = 0.5f;
        public static float JointDampingRate = 300f;
        public static float JointSpringRate = 3000f;
        public static float WheelDampingRate = 0.25f;
        public static float TireFriction = 1.8f;
        public static float AntiRoll = 1f;
        public static float RollingResistance = 0.13f;
        public static float BrakeSlip = 0.5f;
        public static float DriveSlip = 5f;
        public static float DriveToMaxSlip = 10f;
        public static float BrakeToMaxSlip = 10f;
        public static float TractionAssist = 0.5f;
        public static float BrakeAssits = 0.5f;
        public static float WheelMass = 20f;


        public static int CarRepairPrice = 300;
        public static int InterstitialAdDuration = 60;
        public static int RewardedAdDuration = 120;

        public static double StuckTime = 10;

        public static int CoinMultiplierPerStar = 2;

        public static float TimerCreationTreshold = 7;

        public static float TimerCreatingPlayerTolerancePercent = 30;

        public static float Star3TimePercent = 10;
        public static float Star2TimePercent = 30;
        public static float Star1TimePercent = 50;

        public static long CoinIncreaseStepByLevel = 15;
        public static int LevelBaseCoin = 100;
        public static int UpgradeAdviceAfterFailCount = 4;
        public static int ShowRateUsPanelAfterEveryLevel = 10;
        public static int DefaultControllerType = 4;

        public static float PedalAngle = 30;

        public static float PedalRotateSpeed = 0.4f;
        public static int CheckPointPriceMultiplier = 20;
        public static int BundleVersion = 3;
        public static float CountDownTickDuration = 1;
        public static float CountDownWatchPrizeTimeInSeconds = 20;
        public static int TimeIsUpContinuePrice = 5000;
        public static int MaxCarDamage = 10;
        public static float FixItemGenerateChance = 0.5f;
        public static int FixItemRepairValue = 3;
        public static int checkPointContinuePrice = 5000;
        public static int garageWatchAdCoinPrize = 500;
        public static int rateUsCoinPrize = 5000;

        public static float NosEffectSpeed = 18;


        public static float MaxRoadBlurRatio = 70;

        public static float CollectTimerValue = 5;
        public static int CoinMultiplier = 10;

        public static int DailyRewardDay1 = 100;
        public static int DailyRewardDay2 = 500;
        public static int DailyRewardDay3 = 2500;
        public static int DailyRewardDay4 = 5000;
        public static int DailyRewardDay5 = 10000;

        /// <summary>
        /// Ordered provider names separated by semicolons, kept as text.
        /// </summary>
        public static string InterstitialOrder = "Facebook;Admob";
        public static string RewardedOrder = "Admob;Unity";

        /// <summary>
        /// Two numbers separated by a colon, kept as text.
        /// </summary>
        public static string LevelABMinMax = "20:40";

        public static string LevelPrefix = "CG";

        /// <summary>
        /// Raw JSON kept by LoadDefaultValues; the file-based loader leaves it unchanged.
        /// </summary>
        public static string LevelTimesString;
        public static LevelTimes LevelTimes;

        public static void LoadDefaultValues()
        {
            // The default prefix selects the LevelTimesJson resource and any other prefix selects
            // LevelTimesJsonB; Resources.Load returns null for a missing asset, so reading text
            // would then throw.
            if (LevelPrefix.Equals("CG"))
            {
                var levelTimes = (TextAsset)Resources.Load("LevelTimesJson");
                LevelTimesString = levelTimes.text;
            }
            else
            {
                var levelTimes = (TextAsset)Resources.Load("LevelTimesJsonB");
                LevelTimesString = levelTimes.text;
            }

            // JsonUtility fills only serializable fields of LevelTimes whose names match JSON keys
            // and ignores any other keys.
            LevelTimes = JsonUtility.FromJson<LevelTimes>(LevelTimesString);

        }

        public static void LoadABDefaultValues(string Prefix)
        {
            // Relative path, resolved against the process's current working directory rather than
            // the Resources folder.
            var dirpath = "SILEd/LevelTimes";
            if (!Directory.Exists(dirpath))
            {
                Directory.CreateDirectory(dirpath);
            }

            // Only the exact, case-sensitive prefix B selects the B file; anything else, including
            // b, falls back to the default file, and a null prefix throws.
            if (Prefix.Equals("B"))
            {
                dirpath += "/LevelTimesJsonB.json";
            }
            else
            {
                dirpath += "/LevelTimesJson.json";
            }

            // Creating the directory above does not create the file, so StreamReader throws if the
            // JSON is absent; the using block closes the reader even when parsing fails.
            using (StreamReader r = new StreamReader(dirpath))
            {
                string json = r.ReadToEnd();
                LevelTimes = JsonUtility.FromJson<LevelTimes>(json);
            }
        }
    }
}
