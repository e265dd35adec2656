/*
 * A two-button confirm popup as ConfirmPanelMediator drives it: the mediator listens on its
 * dispatcher for ConfirmPanelEvent.Confirm and Cancel and fills its texts from the screen model.
 * The texts are set only; each panel shows those it has a place for.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.View.Panel
{
    public interface IConfirmPanelView
    {
        IEventDispatcher dispatcher { get; }

        string Title { set; }

        string Description { set; }

        string ConfirmButtonLabel { set; }

        string CancelButtonLabel { set; }

        string IconName { set; }
    }
}
