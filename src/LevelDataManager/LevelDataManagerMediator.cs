/*
 * On LevelEvents.RequestLoad, passes the event's data, which must be a string or the cast throws,
 * to view.LoadLevel and then dispatches LevelLoaded.
 */
using strange.extensions.mediation.impl;

namespace LevelDataManager
{
    public class LevelDataManagerMediator : EventMediator<LevelDataManagerView>
    {
        public override void OnRegister()
        {
            dispatcher.AddListener(LevelEvents.RequestLoad, OnLoadRequested);
        }

        private void OnLoadRequested(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            view.LoadLevel((string)payload.data);
            dispatcher.Dispatch(LevelEvents.LevelLoaded);
        }
    }
}
