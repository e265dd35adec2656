/*
 * Confirm panel outcomes: cancel or confirm.
 */
namespace Assets.Scripts.View.Panel
{
    public enum ConfirmPanelEvent
    {
        Cancel,
        Confirm,
    }
}
