/*
 * The language selector has a single event, Update.
 */
namespace Assets.Scripts.View.Base
{
    public enum LanguageSelectorEvent
    {
        Update,
    }
}
