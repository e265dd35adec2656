/*
 * Slider view for a volume level that shows the value as text in the LabelPrecision format. An
 * Update event is raised whenever the level changes through the slider or the mute toggle. Setting
 * Level from code raises no event.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace Assets.Scripts.View.Base
{
    public class VolumeControlView : EventView
    {
        public Slider VolumeSlider;
        public Text VolumeLabel;
        public Button MuteButton;
        public string LabelPrecision = "0.00";

        private float _tempValue;

        public float Level
        {
            get { return VolumeSlider.value; }
            set
            {
                VolumeSlider.value = value;
                // With the default format, a level of 0.7 shows as 0.70.
                VolumeLabel.text = VolumeSlider.value.ToString(LabelPrecision);
            }
        }

        public void OnLevelChange(float value)
        {
            VolumeSlider.value = value;
            // The event is dispatched after the slider is set, so listeners reading Level get the
            // new value.
            dispatcher.Dispatch(VolumeControlEvent.Update);
            VolumeLabel.text = VolumeSlider.value.ToString(LabelPrecision);
        }

        public void OnToggleVolume()
        {
            if (Level == 0f)
            {
                // Unmuting restores the level saved at mute, or 1 when nothing was saved. Muting
                // at 0.7 and then unmuting returns 0.7.
                OnLevelChange(_tempValue != 0 ? _tempValue : 1);
            }
            else
            {
                _tempValue = Level;
                OnLevelChange(0);
            }
        }
    }
}
