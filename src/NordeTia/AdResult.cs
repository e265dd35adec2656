/*
 * What an IAd reports through GetResult: Initializing from Show until the network answers, then
 * the last of its events (loaded, failed to load, opening, started, rewarded, skipped or closed
 * early, or the user leaving the app through the ad).
 */
namespace NordeTia
{
    public enum AdResult
    {
        Initializing,
        Loaded,
        FailedToLoad,
        Opening,
        Started,
        Rewarded,
        Skipped,
        LeavingApp
    }
}
