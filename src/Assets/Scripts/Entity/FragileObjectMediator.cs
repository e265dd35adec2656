/*
 * Mediates FragileObject: passes the sound that the view asks for when it breaks (GameEvent.PlayAudio
 * with its clip) on to the context.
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
