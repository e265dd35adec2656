/*
 * Serializable player settings: volumes, quality, the rate-us flag, the control type and whether
 * it was chosen, the camera mode and the language.
 */
using System;
using Assets.Scripts.Enum;

[Serializable]
public class SettingsVo_v0_old
{
    #region Settings properties

    public float Volume { set; get; }
    public float Music { set; get; }
    public short Quality { set; get; }
    public bool ShowRateUs { set; get; }
    public bool ControlTypeSelected { set; get; }
    public ControlType ControllerType { set; get; }
    public CameraMode CameraMode { set; get; }
    public string Language { set; get; }

    #endregion Settings properties
}
