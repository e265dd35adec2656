/*
 * Mediator that, when the level finishes loading, has the view create the timer points. Only after
 * that does it set checkForTimerItemCreate.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;

public class TimerItemCreatorMediator : EventMediator<TimerItemCreatorView>
{
    [Inject]
    public IGameModel gameModel{ get; set; }
    public override void OnRegister()
    {
        dispatcher.AddListener(LevelDataManager.LevelEvents.LevelLoaded, OnLevelLoaded);
    }

    private void OnLevelLoaded(IEvent payload)
    {
        view.CreateTimerPoints();
        view.checkForTimerItemCreate = true;
    }
}
