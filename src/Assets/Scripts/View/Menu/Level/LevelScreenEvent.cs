/*
 * The level screen has a single event, Garage.
 */
namespace Assets.Scripts.View.Menu.Level
{
    public enum LevelScreenEvent
    {
        Garage,
    }
}
