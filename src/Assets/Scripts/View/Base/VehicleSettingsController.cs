/*
 * Drives a three-page settings panel whose sliders tune the vehicle handling values held in
 * GameConfig. Start copies each GameConfig value into its slider, scaling some by 10 or 100. It
 * then writes every label and collects the VehicleController objects in the scene. Each change
 * handler reads its slider, redraws its label and writes the value (scaled back down where needed)
 * to GameConfig; for most values it also copies it at once to every collected vehicle, while the
 * steering, button, tire restore and accelerometer handlers only write GameConfig. SelectPage
 * switches pages and OnClose removes the panel.
 */
using Assets.Scripts.Config;
using EVP;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Base
{
    public class VehicleSettingsController : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// SelectPage leaves exactly one of these three pages active.
        /// </summary>
        public GameObject Page1;
        public GameObject Page2;
        public GameObject Page3;
        //    //Page 1
        public Slider MaxSpeedForwardSlider;
        /// <summary>
        /// Each Slider is paired with the Text that shows its value, and both Start and the
        /// handlers keep the two in step.
        /// </summary>
        public Text MaxSpeedForwardText;
        public Slider SteeringMaxAngleSlider;
        public Text SteeringMaxAngleText;
        public Slider SteeringMinAngleSlider;
        public Text SteeringMinAngleText;
        public Slider ButtonSensivitySlider;
        public Text ButtonSensivityText;
        public Slider TireRestoreSpeedSlider;
        public Text TireRestoreSpeedText;
        public Slider JointDamperSlider;
        public Text JointDamperText;
        public Slider JointSpringSlider;
        public Text JoingSpringText;
        public Slider WheelDamperSlider;
        public Text WheelDamperText;
        //    //Page2
        public Slider TireFrictionSlider;
        public Text TireFrictionText;
        public Slider AntiRollSlider;
        public Text AntiRollText;
        public Slider BrakeSlipSlider;
        public Text BrakeSlipText;
        public Slider RollingResistanceSlider;
        public Text RollingResistanceText;
        public Slider DriveSlipSlider;
        public Text DriveSlipText;
        public Slider DriveToMaxSlip;
        public Text DriveToMaxText;
        public Slider BrakeToMaxSlip;
        public Text BrakeToMaxText;
        public Slider TractionAssistSlider;
        public Text TractionAssistText;
        public Slider BrakeAssistSlider;
        public Text BrakeAssist;
        public Slider WheelMassSlider;
        public Text WheelMassText;
        //    //Page3
        public Slider SteeringWheelMaxAngleSlider;
        public Text SteeringWheelMaxAngleText;
        public Slider SteeringWheelRestorationSpeedSlider;
        public Text SteeringWheelRestorationSpeedText;
        public Slider AccSensivitySlider;
        public Text AccSensivityText;
        /// <summary>
        /// Starts as an empty array, not null, so a handler that fires before Start fills it (for
        /// instance while Start itself sets slider values) loops over nothing instead of failing.
        /// </summary>
        private VehicleController[] vehicles = new VehicleController[0];
        #endregion
        #region Methods
        /// <summary>
        /// Setting Slider.value clamps it to the slider's range, so a GameConfig value outside that
        /// range is shown clamped and, if the change handler is bound to the slider's event,
        /// written back to GameConfig clamped.
        /// </summary>
        public void Start()
        {
            MaxSpeedForwardSlider.value = GameConfig.MaxSpeedForward;
            SteeringMinAngleSlider.value = GameConfig.TireSteeringMinAngle;
            SteeringMaxAngleSlider.value = GameConfig.TireSteeringMaxAngle;
            // The slider holds ten times the sensitivity: 0.5 in GameConfig becomes 5 here, and
            // OnButtonSensivtyChange divides by 10 to get 0.5 back.
            ButtonSensivitySlider.value = GameConfig.ButtonSensivity * 10;
            // Same ×10 scale as the button slider, undone in OnTireRestoreSpeedChange.
            TireRestoreSpeedSlider.value = GameConfig.TireRestorationFactor * 10;
            JointDamperSlider.value = GameConfig.JointDampingRate;
            JointSpringSlider.value = GameConfig.JointSpringRate;
            // A damping rate of 0.25 sits at 25 on this slider, and OnWheelDampingChange divides
            // by 100 to restore it.
            WheelDamperSlider.value = GameConfig.WheelDampingRate * 100;
            TireFrictionSlider.value = GameConfig.TireFriction;
            AntiRollSlider.value = GameConfig.AntiRoll;
            BrakeSlipSlider.value = GameConfig.BrakeSlip;
            RollingResistanceSlider.value = GameConfig.RollingResistance;
            DriveSlipSlider.value = GameConfig.DriveSlip;
            DriveToMaxSlip.value = GameConfig.DriveToMaxSlip;
            BrakeToMaxSlip.value = GameConfig.BrakeToMaxSlip;
            TractionAssistSlider.value = GameConfig.TractionAssist;
            BrakeAssistSlider.value = GameConfig.BrakeAssits;
            WheelMassSlider.value = GameConfig.WheelMass;
            SteeringWheelMaxAngleSlider.value = GameConfig.SteerMaxAngle;
            SteeringWheelRestorationSpeedSlider.value = GameConfig.SteerRestoreSpeed;
            AccSensivitySlider.value = GameConfig.AccelerometerSensitivity;

            // Labels are written here as well because assigning a slider the value it already
            // holds raises no change event, so its handler may never have run.
            MaxSpeedForwardText.text = MaxSpeedForwardSlider.value.ToString("N0");
            SteeringMinAngleText.text = SteeringMinAngleSlider.value.ToString("N0");
            SteeringMaxAngleText.text = SteeringMaxAngleSlider.value.ToString("N0");
            // sensivty is scratch for each label whose slider is stored scaled; the division turns
            // the slider value back into the GameConfig value for display.
            float sensivty = ButtonSensivitySlider.value / 10;
            ButtonSensivityText.text = sensivty.ToString("0.0");
            sensivty = TireRestoreSpeedSlider.value / 10;
            TireRestoreSpeedText.text = sensivty.ToString("0.0");
            JointDamperText.text = JointDamperSlider.value.ToString("N0");
            JoingSpringText.text = JointSpringSlider.value.ToString("N0");
            // Divided by 100 and shown with two decimals, so slider 25 reads 0.25.
            sensivty = WheelDamperSlider.value / 100;
            WheelDamperText.text = sensivty.ToString("0.00");
            TireFrictionText.text = TireFrictionSlider.value.ToString("0.00");
            AntiRollText.text = AntiRollSlider.value.ToString("0.00");
            BrakeSlipText.text = BrakeSlipSlider.value.ToString("0.00");
            RollingResistanceText.text = RollingResistanceSlider.value.ToString("0.00");
            DriveSlipText.text = DriveSlipSlider.value.ToString("N0");
            DriveToMaxText.text = DriveToMaxSlip.value.ToString("N0");
            BrakeToMaxText.text = BrakeToMaxSlip.value.ToString("N0");
            TractionAssistText.text = TractionAssistSlider.value.ToString("0.00");
            BrakeAssist.text = BrakeAssistSlider.value.ToString("0.00");
            // N0 rounds to a whole number with group separators, so a wheel mass of 1234.6 reads
            // 1,235 under an English culture.
            WheelMassText.text = WheelMassSlider.value.ToString("N0");
            SteeringWheelMaxAngleText.text = SteeringWheelMaxAngleSlider.value.ToString("N0");
            // N2 keeps two decimals with group separators, so 1.5 reads 1.50.
            SteeringWheelRestorationSpeedText.text = SteeringWheelRestorationSpeedSlider.value.ToString("N2");
            AccSensivityText.text = AccSensivitySlider.value.ToString("N2");
            // The car (none in a test scene) is taken after the sliders show GameConfig: opening leaves it as it is.
            vehicles = FindObjectsOfType<VehicleController>();
        }
        /// <summary>
        /// Hides all three pages, then shows the chosen one: 0 gives Page1, 1 gives Page2, and any
        /// other number, such as 2, 7 or -1, gives Page3.
        /// </summary>
        public void SelectPage(int PageNumber)
        {
            // Hiding every page first keeps the previously shown page from staying visible beside
            // the new one.
            Page1.SetActive(false);
            Page2.SetActive(false);
            Page3.SetActive(false);

            if (PageNumber == 0)
            {
                Page1.SetActive(true);
            }
            else if (PageNumber == 1)
            {
                Page2.SetActive(true);
            }
                else
            {
                Page3.SetActive(true);
            }
        }
        /// <summary>
        /// Destroys the panel's whole GameObject, pages included; values already written to
        /// GameConfig stay, since they live in static members.
        /// </summary>
        public void OnClose()
        {
            Destroy(this.gameObject);
        }
        /// <summary>
        /// Each handler ignores its value argument and reads the slider directly; the float
        /// parameter lets it bind to the slider's change event.
        /// </summary>
        public void OnMaxSpeedForwardSliderChange(float value)
        {
            MaxSpeedForwardText.text = MaxSpeedForwardSlider.value.ToString("N0");
            GameConfig.MaxSpeedForward = MaxSpeedForwardSlider.value;
            // Only vehicles found in Start are updated; one created later is not in the array and
            // gets no live change here.
            foreach (VehicleController vehicle in vehicles) vehicle.maxSpeedForward = GameConfig.MaxSpeedForward;
        }
        public void OnSteeringMinAngleSliderChange(float value)
        {
            SteeringMinAngleText.text = SteeringMinAngleSlider.value.ToString("N0");
            // The tire steering angles go only to GameConfig; this handler changes no vehicle in
            // the array.
            GameConfig.TireSteeringMinAngle = SteeringMinAngleSlider.value;
        }
        public void OnSteeringMaxAngleSliderChange(float value)
        {
            SteeringMaxAngleText.text = SteeringMaxAngleSlider.value.ToString("N0");
            GameConfig.TireSteeringMaxAngle = SteeringMaxAngleSlider.value;
        }
        public void OnButtonSensivtyChange(float value)
        {
            // Undoes the ×10 slider scale: slider 7 gives a sensitivity of 0.7 for the label and
            // GameConfig.
            float sensivty = ButtonSensivitySlider.value / 10;
            ButtonSensivityText.text = sensivty.ToString("0.0");
            GameConfig.ButtonSensivity = sensivty;
        }
        public void OnTireRestoreSpeedChange(float value)
        {
            float sensivty = TireRestoreSpeedSlider.value / 10;
            TireRestoreSpeedText.text = sensivty.ToString("0.0");
            GameConfig.TireRestorationFactor = sensivty;
        }
        public void OnJointDamperChange(float value)
        {
            JointDamperText.text = JointDamperSlider.value.ToString("N0");
            GameConfig.JointDampingRate = JointDamperSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.jointDampingRate = GameConfig.JointDampingRate;
        }
        public void OnJointSpringChange(float value)
        {
            JoingSpringText.text = JointSpringSlider.value.ToString("N0");
            GameConfig.JointSpringRate = JointSpringSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.jointSpringRate = GameConfig.JointSpringRate;
        }
        public void OnWheelDampingChange(float value)
        {
            // Undoes the ×100 scale: slider 25 gives 0.25 for the label, GameConfig and every
            // vehicle.
            float sensivty = WheelDamperSlider.value / 100;
            WheelDamperText.text = sensivty.ToString("0.00");
            GameConfig.WheelDampingRate = sensivty;
            foreach (VehicleController vehicle in vehicles) vehicle.wheelDampingRate = sensivty;
        }
        public void OnTireFrictionChange(float value)
        {
            TireFrictionText.text = TireFrictionSlider.value.ToString("0.00");
            GameConfig.TireFriction = TireFrictionSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.tireFriction = GameConfig.TireFriction;
        }
        public void OnAntiRollChange(float value)
        {
            AntiRollText.text = AntiRollSlider.value.ToString("0.00");
            GameConfig.AntiRoll = AntiRollSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.antiRoll = GameConfig.AntiRoll;
        }
        public void OnRollingResistanceChange(float value)
        {
            RollingResistanceText.text = RollingResistanceSlider.value.ToString("0.00");
            GameConfig.RollingResistance = RollingResistanceSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.rollingResistance = GameConfig.RollingResistance;
        }
        public void OnBrakeSlipChange(float value)
        {
            BrakeSlipText.text = BrakeSlipSlider.value.ToString("0.00");
            GameConfig.BrakeSlip = BrakeSlipSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.brakeSlip = GameConfig.BrakeSlip;
        }
        public void OnDriveSlipChange(float value)
        {
            DriveSlipText.text = DriveSlipSlider.value.ToString("N0");
            GameConfig.DriveSlip = DriveSlipSlider.value;
            // N0 rounds only the label; GameConfig and the vehicles get the unrounded slider
            // value, so 2.4 shows as 2 but is stored as 2.4.
            foreach (VehicleController vehicle in vehicles) vehicle.driveSlip = GameConfig.DriveSlip;
        }
        public void OnDriveToMaxSlipChange(float value)
        {
            DriveToMaxText.text = DriveToMaxSlip.value.ToString("N0");
            GameConfig.DriveToMaxSlip = DriveToMaxSlip.value;
            foreach (VehicleController vehicle in vehicles) vehicle.driveToMaxSlip = GameConfig.DriveToMaxSlip;
        }
        public void OnBrakeToMaxSlipChange(float value)
        {
            BrakeToMaxText.text = BrakeToMaxSlip.value.ToString("N0");
            GameConfig.BrakeToMaxSlip = BrakeToMaxSlip.value;
            foreach (VehicleController vehicle in vehicles) vehicle.brakeToMaxSlip = GameConfig.BrakeToMaxSlip;
        }
        public void OnTractionAssistChange(float value)
        {
            TractionAssistText.text = TractionAssistSlider.value.ToString("0.00");
            GameConfig.TractionAssist = TractionAssistSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.tractionAssist = GameConfig.TractionAssist;
        }
        public void OnBrakeAssistChage(float value)
        {
            BrakeAssist.text = BrakeAssistSlider.value.ToString("0.00");
            GameConfig.BrakeAssits = BrakeAssistSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.brakeAssist = GameConfig.BrakeAssits;
        }
        public void OnWheelMassChange(float value)
        {
            WheelMassText.text = WheelMassSlider.value.ToString("N0");
            GameConfig.WheelMass = WheelMassSlider.value;
            foreach (VehicleController vehicle in vehicles) vehicle.wheelMass = GameConfig.WheelMass;
        }
        public void OnSteeringWheelMaxAngleChange(float value)
        {
            SteeringWheelMaxAngleText.text = SteeringWheelMaxAngleSlider.value.ToString("N0");
            // Like the tire steering angles, the steering wheel and accelerometer values below
            // reach only GameConfig.
            GameConfig.SteerMaxAngle = SteeringWheelMaxAngleSlider.value;
        }
        public void OnSteeringWheelRestoreSpeedChange(float value)
        {
            SteeringWheelRestorationSpeedText.text = SteeringWheelRestorationSpeedSlider.value.ToString("N2");
            GameConfig.SteerRestoreSpeed = SteeringWheelRestorationSpeedSlider.value;
        }
        public void OnAccSensivityChange(float value)
        {
            // Shown with N2, so 0.127 reads 0.13 while GameConfig keeps 0.127.
            AccSensivityText.text = AccSensivitySlider.value.ToString("N2");
            GameConfig.AccelerometerSensitivity = AccSensivitySlider.value;
        }

        #endregion
    }
}
