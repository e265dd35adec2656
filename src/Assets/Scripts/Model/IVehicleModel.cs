/*
 * Contract for the vehicle catalogue and the active vehicle: stepping with PreVehicle and
 * NextVehicle or selecting by id, reading the maximum, base and current upgrade values for each
 * UpgradeType, camera mode and reverse camera settings, asset bundles keyed by string, paint
 * color, and drag and grip amounts.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model.Vo;
using UnityEngine;
using System.Collections.Generic;
using Assets.ScriptableObjects;

namespace Assets.Scripts.Model
{
    public interface IVehicleModel
    {
        VehicleVo CurrentVehicle { get; }

        void Disable();

        void Enable();

        void PreVehicle();

        void NextVehicle();

        void SetById(int id);

        void AddVehicle(VehicleVo vehicle);

        float UpgradeMaxValueByType(UpgradeType type);

        float CurrentVehicleUpgradeBaseValueByType(UpgradeType type);

        /// <summary>
        /// Unlike the base value method above, this one also takes a VehicleStateVo argument.
        /// </summary>
        float CurrentVehicleUpgradeValueByType(UpgradeType type, VehicleStateVo status);

        VehicleVo GetVehicleById(int id);

        GameObject Vehicle { get; set; }
        CameraMode CameraMode { get; set; }

        bool IsReverseCameraOn { get; set; }
        void SetReverseCamera(bool IsOn);
        void SetCamera(CameraMode mode);
        void SetUpgrades(VehicleStateVo state);

        int Count { get; }

        void LoadData(string path);

        void ResetPositions(Transform startPoint);



        Dictionary<string, AssetBundle> BundleMap { get; set; }



        ScriptableObjects.VehicleColor Color { get; set; }

        float DragAmount { get; set; }
        float GripAmount { get; set; }


    }
}
