/*
 * Stand-in for Firebase Remote Config (Firebase.RemoteConfig.ConfigInfo, LastFetchStatus,
 * FetchFailureReason): how the last fetch went; Pending until the first fetch.
 */
namespace Firebase.RemoteConfig
{
    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
    }

    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Error,
        Throttled
    }
}
