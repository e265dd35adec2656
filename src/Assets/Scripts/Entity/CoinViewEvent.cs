/*
 * Coin view event ids for being picked and for ending.
 */
namespace Assets.Scripts.Entity
{
    public enum CoinViewEvent
    {
        Picked,
        End
    }
}
