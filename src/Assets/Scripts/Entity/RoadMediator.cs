/*
 * Connects a Road view to the game model. When the view reports player contact, the piece's Index
 * becomes the model's last road piece index. The listener is added on register and removed on
 * remove.
 */
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class RoadMediator : EventMediator
    {
        [Inject]
        public Road view { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(RoadPiecEvent.PlayerContact, OnResult);
        }

        private void OnResult(IEvent payload)
        {
            // The write is skipped when the index is unchanged, so repeated contact with the same
            // piece leaves the model as it is.
            if (gameModel.LastRoadPieceIndex != view.Index)
            {
                gameModel.LastRoadPieceIndex = view.Index;
            }
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(RoadPiecEvent.PlayerContact, OnResult);
        }
    }
}
