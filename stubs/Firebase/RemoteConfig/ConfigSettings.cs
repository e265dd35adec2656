/*
 * Stand-in for Firebase Remote Config (Firebase.RemoteConfig.ConfigSettings): the client's settings.
 */
namespace Firebase.RemoteConfig
{
    public class ConfigSettings
    {
        public bool IsDeveloperMode { get; set; }
    }
}
