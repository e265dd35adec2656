using Assets.Scripts.Event;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Init
{
    public class LoggedInCommand : EventCommand
    {
        [Inject]
        public IBackEndService backEndService { get; set; }

        public override void Execute()
        {
            const string tmpKey = "hillClimbRaceSave";
            if (PlayerPrefs.HasKey(tmpKey))
            {
                PlayerPrefs.SetString(Application.identifier, PlayerPrefs.GetString(tmpKey));
                PlayerPrefs.DeleteKey(tmpKey);
                PlayerPrefs.Save();
                Debug.LogWarning("Player Data key conversion made!!");
            }
            backEndService.LoadData();
        }

    }
}
