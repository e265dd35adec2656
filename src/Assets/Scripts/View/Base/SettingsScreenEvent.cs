/*
 * The settings screen has two events, Close and Controllers.
 */
namespace Assets.Scripts.View.Base
{
    public enum SettingsScreenEvent
    {
        Close,
        Controllers,
    }
}
