/*
 * Shared enums for choosing an audio clip and a camera mode.
 */
using UnityEngine;



namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Members take implicit values in order from Click at zero, so inserting a name shifts every
    /// later value.
    /// </summary>
    public enum AudioClipType { Click, InvalidClick , PickCoin , FillFuelTank , CashIn , CashOut , Something , Victory , Warning , Fail, Hit_01, Hit_02, Hit_03,
        Hammer_Hit_01,Barrel_Hit_01,Barrel_Roll_01,Checkpoint_Active_01,Checkpoint_Enter_01,Irongate_Opening_01,Wood_Hit_01,Wood_Broken_01,Wood_Broken_02,Wood_Broken_03,Time_Is_Up,Timer_Pick_Up}

    public enum CameraMode {
        Follow = 0,
        Top = 1,
        Driver = 2,
        LookAt = 3
    }
}
