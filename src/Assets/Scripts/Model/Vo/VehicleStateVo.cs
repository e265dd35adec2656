/*
 * Serializable save state for one vehicle: an upgrade level per type, a vinyl choice per category,
 * a color and damage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Enum;
using Assets.Scripts.View.Menu.Garage;

namespace Assets.Scripts.Model.Vo
{
    [Serializable]
    public class VehicleStateVo
    {
        private int _fuelPercent;

        /// <summary>
        /// Leaves Updrages and Vinyls null, so they must be set before Upgradable is read.
        /// </summary>
        public VehicleStateVo()
        {
        }

        /// <summary>
        /// Starts all four upgrade types at level 0 and gives every VehicleVinylCategories value an
        /// empty string, so a lookup by any category finds a key.
        /// </summary>
        public VehicleStateVo(int id)
        {
            Id = id;
            Updrages = new Dictionary<UpgradeType, int>
            {
                {UpgradeType.Brakes, 0},
                {UpgradeType.Engine, 0},
                {UpgradeType.Tires, 0},
                {UpgradeType.FuelTank, 0}
            };

            Damage = 0;
            Vinyls = new Dictionary<VehicleVinylCategories, string>();
            foreach (object value in System.Enum.GetValues(typeof(VehicleVinylCategories)))
            {
                Vinyls[(VehicleVinylCategories) value] = string.Empty;
            }
     
        }

        public int Id { get; private set; }

        [Obsolete("Do not use this!")]
        public int FuelPercent
        {
            get { return _fuelPercent; }
            set { _fuelPercent = value; }
        }

        [Obsolete("Do not use this!")]
        public int FuelPrice { get; private set; }

        /// <summary>
        /// True while any upgrade level differs from 3, the top index that VehicleModel reads as
        /// the maximum.
        /// </summary>
        public bool Upgradable
        {
            get { return Updrages.Any(pair => pair.Value != 3); }
        }

        public Dictionary<UpgradeType, int> Updrages { set; get; }
        public Dictionary<VehicleVinylCategories, string> Vinyls { set; get; }
        public string Color { get; set; }
        public int Damage { get; set; }
    }
}
