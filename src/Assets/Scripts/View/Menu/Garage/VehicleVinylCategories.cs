/*
 * Vehicle parts that serve as vinyl categories: hood, roof, two mud guards and two doors.
 */
namespace Assets.Scripts.View.Menu.Garage
{
    public enum VehicleVinylCategories
    {
        Hood,
        Roof,
        MudGuardFL,
        MudGuardFR,
        DoorL,
        DoorR,
    }
}
