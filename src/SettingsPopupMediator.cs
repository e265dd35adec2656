/*
 * Mediator for the settings popup. On registration it listens for the view's Close and Controllers
 * events and sets the controller label from the player's saved settings. Close plays a click,
 * requests a save and closes this popup. Controllers plays a click, closes this popup and asks for
 * the Controls popup. OnRemove detaches both listeners.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Base;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class SettingsPopupMediator : EventMediator<SettingsPopupView>
{
    [Inject]
    public IPlayerModel playerModel { get; set; }
    
    public override void OnRegister()
    {
        view.dispatcher.AddListener(SettingsScreenEvent.Close, OnClose);
        view.dispatcher.AddListener(SettingsScreenEvent.Controllers, OnController);

        // The enum member's name becomes the suffix of the view's translation key, after the
        // prefix ControllerType_.
        view.ControllerType = playerModel.Settings.ControllerType.ToString();
    }

    private void OnClose()
    {
        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click); 
        dispatcher.Dispatch(GameEvent.SaveGame);        
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
    }
    
    private void OnController(IEvent payload)
    {
        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click); 
        // This popup is closed before the Controls popup is requested, so the two popups are not
        // open at the same time.
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
        dispatcher.Dispatch(PopupEvents.ShowPopupRequest, Popups.Controls);
    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener(SettingsScreenEvent.Close, OnClose);
        view.dispatcher.RemoveListener(SettingsScreenEvent.Controllers, OnController);
    }

    
}
