/*
 * Contract for in-house ads: Init takes a server URL, and ads are shown either in order or at
 * random.
 */
namespace Assets.Scripts.Service.InHouse
{
    public interface IInHouseAdService
    {
        void Init(string serverUrl);
        InHouseAdShowStyle Style { get; set; }
        void Show();
    }

    public enum InHouseAdShowStyle
    {
        InOrder,
        Random
    }
}
