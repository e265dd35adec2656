/*
 * Forwards each PieceChanged event to CurrentPieceRendererView, casting its data to the GameObject
 * whose preview should be shown.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class CurrentPieceRendererMediator : EventMediator<CurrentPieceRendererView>
{
    public CurrentPieceRendererMediator()
    {
    }

    public override void OnRegister()
    {
        dispatcher.AddListener(EditorEvents.PieceChanged, OnPieceChanged);
    }

    private void OnPieceChanged(IEvent payload)
    {
        view.CreateNewPiece((GameObject) payload.data);
    }
}
