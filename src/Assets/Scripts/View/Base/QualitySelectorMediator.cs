/*
 * Cycles the graphics quality level stored in player settings. Each click steps the level by one,
 * wrapping across the view's level count. The new level is stored, shown, applied through
 * QualitySettings and then dispatched.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class QualitySelectorMediator : EventMediator
    {
        [Inject]
        public QualitySelectorView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(QualitySelectorEvent.Update, OnQuality);

            view.Level = playerModel.Settings.Quality;
        }

        private void OnQuality(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            // Stepping starts from the stored setting, not from the view, and uses a short.
            short level = playerModel.Settings.Quality;

            if ((int)payload.data == 0)
            {
                level--;
                // With four levels, stepping back from 0 gives 3 and stepping forward from 3 gives
                // 0.
                if (level < 0)
                {
                    level = (short)(view.LevelCount - 1);
                }
            }
            else if ((int)payload.data == 1)
            {
                level++;
                if (level == view.LevelCount)
                {
                    level = 0;
                }
            }

            playerModel.Settings.Quality = level;
            view.Level = playerModel.Settings.Quality;
            // Passing true lets Unity apply expensive changes, such as anti-aliasing, along with
            // the level.
            QualitySettings.SetQualityLevel(playerModel.Settings.Quality, true);

            // The resulting level is sent as the payload on the mediator's dispatcher.
            dispatcher.Dispatch(QualitySelectorEvent.Update, level);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(QualitySelectorEvent.Update, OnQuality);
        }
    }
}
