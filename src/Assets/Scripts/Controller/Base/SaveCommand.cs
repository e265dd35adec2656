/*
 * Saves progress by handing the whole injected player model to the back-end service. Other
 * commands here dispatch GameEvent.SaveGame after granting coins.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Base
{
    public class SaveCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IBackEndService backendService { get; set; }

        public override void Execute()
        {
            backendService.SaveGame(playerModel);


        }
    }
}
