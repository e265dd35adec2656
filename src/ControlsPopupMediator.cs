/*
 * Drives the controls popup: shows the saved touch-control layout and lets the view step backward
 * or forward through every ControlType with wrap-around, writing each choice straight into the
 * player settings. Closing reopens the settings popup and saves the game. When the mediator is
 * removed it logs the final layout if it differs from the one shown on open, tagged by whether a
 * game was paused or playing.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using Assets.Scripts.Event;

public class ControlsPopupMediator : EventMediator<ControlsPopupView>
{
    [Inject] public IPlayerModel playerModel { get; set; }
    [Inject] public IScreenModel screenModel { get; set; }
    [Inject] public IGameModel gameModel { get; set; }
    [Inject] public IApplicationLogger applicationLogger { get; set; }

    private int typeCount;
    ControlType initType;


    public override void OnRegister()
    {
        view.dispatcher.AddListener(SelectControllerScreenEvent.Close, OnClose);
        view.dispatcher.AddListener(SelectControllerScreenEvent.Update, OnController);
        // Number of ControlType names; the wrap-around below treats layouts as the values 0 to
        // typeCount - 1.
        typeCount = System.Enum.GetNames(typeof(ControlType)).Length;
        var type = playerModel.Settings.ControllerType;
        view.ControllerType = type;
        // Remembered so OnRemove can tell whether the layout changed.
        initType = type;
    }

    private void OnClose(IEvent payload)
    {
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
        dispatcher.Dispatch(PopupEvents.ShowPopupRequest, Popups.Settings);
        dispatcher.Dispatch(GameEvent.SaveGame);
    }

    private void OnController(IEvent payload)
    {
        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

        // 0 means previous and 1 means next; any other value only plays the click sound.
        var i = (int)payload.data;
        switch (i)
        {
            case 0:
                var type = playerModel.Settings.ControllerType;
                type--;
                // With three layouts, stepping back from 0 gives -1, which wraps to 2.
                if (type < 0)
                {
                    type = (ControlType)(typeCount-1);
                }
                view.ControllerType = playerModel.Settings.ControllerType = type;
                break;
            case 1:
                type = playerModel.Settings.ControllerType;
                type++;
                // Stepping forward past the last value, for example from 2 with three layouts,
                // wraps to ControlType.A.
                if ((int)type > (typeCount-1))
                {
                    type = ControlType.A;
                }
                view.ControllerType = playerModel.Settings.ControllerType = type;
                break;
        }
    }

    public override void OnRemove()
    {
        if (initType != playerModel.Settings.ControllerType)
        {
            if (gameModel.State == GameState.Pause || gameModel.State == GameState.Playing)
            {
                // user changed settings in game
                applicationLogger.ControllerSettingsChangedInGame(playerModel.Settings.ControllerType.ToString());
            }
            else
            {
                // user changed settings in main menu
                applicationLogger.ControllerSettingsChangedMainMenu(playerModel.Settings.ControllerType.ToString());
            }
        }
        view.dispatcher.RemoveListener(SelectControllerScreenEvent.Close, OnClose);
        view.dispatcher.RemoveListener(SelectControllerScreenEvent.Update, OnController);
    }
}
