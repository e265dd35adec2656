/*
 * Alert panel events: loading indicator on and off, click and close.
 */
namespace Assets.Scripts.View.Panel
{
    public enum AlertPanelEvent
    {
        EnableLoadingIndicator,
        DisableLoadingIndicator,
        Click,
        Close
    }
}
