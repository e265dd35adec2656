/*
 * Moves a save stored under the old key to a key named by the application identifier, deleting the
 * old key and flushing PlayerPrefs, before asking the back end to load data.
 */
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
            const string oldSaveKey = "hillClimbRaceSave";
            if (PlayerPrefs.HasKey(oldSaveKey))
            {
                PlayerPrefs.SetString(Application.identifier, PlayerPrefs.GetString(oldSaveKey));
                PlayerPrefs.DeleteKey(oldSaveKey);
                PlayerPrefs.Save();
                Debug.LogWarning("Player Data key conversion made!!");
            }
            backEndService.LoadData();
        }

    }
}
