/*
 * Serializable player settings: volumes, default and chosen quality, the rate-us and
 * reverse-camera flags, the control type and whether it was picked, the camera mode and the
 * language.
 */
using System;
using Assets.Scripts.Enum;

namespace Assets.Scripts.Model.Vo
{
    [Serializable]
    public class SettingsVo
    {
        #region Settings properties

        public float Volume { set; get; }
        public float Music { set; get; }
        public short DefaultQuality { get; set; }
        public short Quality { set; get; }
        public bool ShowRateUs { set; get; }
        public bool IsReverseCameraOn { get; set; }
        public bool ControlTypeSelected { set; get; }
        public ControlType ControllerType { set; get; }
        public CameraMode CameraMode { set; get; }
        public string Language { set; get; }

        #endregion Settings properties
    }
}
