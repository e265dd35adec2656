/*
 * Event ids of the level data manager: a request to load a level by name, and the level loaded.
 */
namespace LevelDataManager
{
    public enum LevelEvents
    {
        RequestLoad,
        LevelLoaded
    }
}
