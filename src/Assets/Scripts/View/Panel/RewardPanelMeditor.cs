/*
 * Fills the reward panel from whatever the opener left on the screen model: title, description,
 * button label and icon. On click it plays a sound, runs the model's OnConfirm action and destroys
 * the panel. The opener must set these fields before requesting the panel, as the rate prompt does
 * with its coin prize.
 */
using Assets.Scripts.Event;

using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.View.Panel
{

    public class RewardPanelMeditor : EventMediator
    {
        [Inject]
        public RewardPanelView view { get; set; }
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(AlertPanelEvent.Click, OnClick);
            view.Title = screenModel.Title;
            view.Description = screenModel.Description;
            view.ButtonLabel = screenModel.ButtonLabel;
            view.IconName = screenModel.Icon;
        }

        private void OnClick(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, Enum.AudioClipType.Click);
            screenModel.OnConfirm();
            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(AlertPanelEvent.Click, OnClick);
        }
    }
}
