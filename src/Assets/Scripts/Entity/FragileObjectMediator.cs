/*
 * Mediates FragileObject. As soon as the view registers, it dispatches GameEvent.PlayAudio to the
 * context, before any hit has happened.
 */
using UnityEngine;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class FragileObjectMediator : EventMediator<FragileObject>
    {

        public override void OnRegister()
        {
            DispatchToContext(GameEvent.PlayAudio);
        }
    }
}
