/*
 * Asset data for one vehicle paint: colour adjustment values, a display colour, two prices and
 * sale flags.
 */
using UnityEngine;

namespace Assets.ScriptableObjects
{
    [CreateAssetMenu]
    public class VehicleColor : ScriptableObject
    {
        public string id;
        public float hue;
        public float saturation;
        public float brightness;
        public float contrast;
        public Color realColor;

        public int CoinPrice;
        public int HardCurrencyPrice;
        public bool FreeItem;
        public bool SellWithHardCurrency;

        public string GetPriceString()
        {
            // A nonzero hard-currency price wins, then the coin price, else "0"; prices 0 and 250
            // give "250". The sale flags are ignored.
            if (this.HardCurrencyPrice != 0)
                return HardCurrencyPrice.ToString();
            else if (this.CoinPrice != 0)
                return CoinPrice.ToString();
            else
                return "0";
        }
    }
}
