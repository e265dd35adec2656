/*
 * Watch-ad confirm dialog that only dispatches ConfirmPanelEvent.Confirm or Cancel on click.
 * Title, Description and IconName discard their values, and the label properties just store
 * strings that nothing here displays.
 */
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
  public class WatchAdPanelView : EventView, IConfirmPanelView
  {

    public void OnConfirmClick()
    {
      dispatcher.Dispatch(ConfirmPanelEvent.Confirm);
    }

    public void OnCancelClick()
    {
      dispatcher.Dispatch(ConfirmPanelEvent.Cancel);
    }

    public string Title { set { } }
    public string Description { set { } }
    public string ConfirmButtonLabel { get; set; }
    public string CancelButtonLabel { get; set; }
    public string ButtonLabel { get; set; }
    public string IconName { set { } }
  }
}
