/*
 * Handles the two answers of the first rate-us step. A no logs the answer, announces that rate-us
 * closed, closes the popup, sets NeverShowRate and saves. A yes logs the answer, closes the popup
 * and opens the rate-us panel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;

public class RateUsFirstStepMediator : EventMediator<RateUsFirstStepView>
{
    public enum InternalEvents
    {
        OnClickYes,
        OnClickNo
    }

    [Inject]
    public IScreenModel screenModel { get; set; }

    [Inject]
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public IApplicationLogger applicationLogger { get; set; }

    public override void OnRegister()
    {
        view.dispatcher.AddListener(InternalEvents.OnClickYes, OnClickYes);
        view.dispatcher.AddListener(InternalEvents.OnClickNo, OnClickNo);
    }

    private void OnClickNo(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        applicationLogger.LikedOurGameClicked(false);
        dispatcher.Dispatch(ScreenEvent.RateUsClosed);
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, view.gameObject);
        // This is set before SaveGame is dispatched, so the save request follows the change.
        playerModel.NeverShowRate = true;
        dispatcher.Dispatch(GameEvent.SaveGame);
    }

    private void OnClickYes(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        applicationLogger.LikedOurGameClicked(true);
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, view.gameObject);
        // Both screen model values are set before OpenPanel is dispatched, so handlers of that
        // event read the updated values.
        screenModel.PanelName = PanelName.RateUs;
        screenModel.ShowSuccessAd = false;
        
        dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.RateUsPanel);
    }
}
