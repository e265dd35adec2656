/*
 * Holds the reverse camera flag and keeps its localized label in step. The translation key is
 * ReverseCamera_1 when the flag is on and ReverseCamera_0 when it is off. Clicks are forwarded as
 * Update events.
 */
using Assets.Scripts.Core.UI;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Base
{
    public class ReverseCameraSelectorView : EventView
    {
        public Translate ReverseCameraLabel;

        private bool isReverse;

        public bool IsReverseOn
        {
            get { return isReverse; }
            set
            {
                isReverse = value;

                ReverseCameraLabel.SetKey("ReverseCamera_" + (value ? "1" : "0"));
            }
        }

        public void OnReverseCameraClick(bool value)
        {
            dispatcher.Dispatch(ReverseCameraSelectorEvent.Update, value);
        }
    }
}
