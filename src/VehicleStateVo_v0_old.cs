/*
 * Serializable per-vehicle state holding an id, an upgrade level per type and a color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Enum;

[Serializable]
public class VehicleStateVo_v0_old
{
    private int _fuelPercent;

    public VehicleStateVo_v0_old()
    {
    }

    /// <summary>
    /// All four upgrade types start at level 0. The parameterless constructor leaves Updrages null,
    /// so Upgradable would fail until Updrages is set.
    /// </summary>
    public VehicleStateVo_v0_old(int id)
    {
        Id = id;
        Updrages = new Dictionary<UpgradeType, int>
            {
                {UpgradeType.Brakes, 0},
                {UpgradeType.Engine, 0},
                {UpgradeType.Tires, 0},
                {UpgradeType.FuelTank, 0}
            };
    }

    public int Id { get; private set; }

    [Obsolete("Do not use this!")]
    public int FuelPercent
    {
        set { _fuelPercent = value; }
        get { return _fuelPercent; }
    }

    [Obsolete("Do not use this!")]
    public int FuelPrice { get; private set; }

    /// <summary>
    /// True while any upgrade level is not 3.
    /// </summary>
    public bool Upgradable
    {
        get { return Updrages.Any(pair => pair.Value != 3); }
    }

    public Dictionary<UpgradeType, int> Updrages { set; get; }
    public string Color { get; set; }
}
