/*
 * Continue panel choices: pay, watch, retry or close.
 */
namespace Assets.Scripts.View.Panel
{
    public enum ContinuePanelEvent
    {
        Pay,
        Watch,
        Retry,
        Close,
    }
}
