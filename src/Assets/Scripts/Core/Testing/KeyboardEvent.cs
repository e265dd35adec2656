/*
 * Single key-press event id in the testing namespace.
 */
namespace Assets.Scripts.Core.Testing
{
    public enum KeyboardEvent
    {
        KeyPressed
    }
}
