/*
 * After the camera check, it only confirms that an object tagged LevelRoot exists, and logs an
 * error when none is found.
 */
using Assets.Scripts.Event;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Init
{
    public class InitLevelCommand : EventCommand
    {
        public override void Execute()
        {
            dispatcher.Dispatch(GameEvent.CheckCamera);

            GameObject _levelRoot = GameObject.FindGameObjectWithTag("LevelRoot");
            if (_levelRoot == null)
            {
                Debug.LogError("Level root not found.");
                return;
            }

        }
    }
}
