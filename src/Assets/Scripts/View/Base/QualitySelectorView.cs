/*
 * Shows the selected graphics quality's name in upper case and tells how many quality levels
 * there are. Button clicks are forwarded as Update events carrying the direction value (0 back,
 * 1 forward) for the mediator.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Base
{
    public class QualitySelectorView : EventView
    {
        public Text QualityLabel;

        public short Level
        {
            set
            {
                // -1 is the stored setting before the device's quality has been determined; the
                // engine's current level is then the one in use.
                int level = value >= 0 ? value : QualitySettings.GetQualityLevel();
                QualityLabel.text = QualitySettings.names[level].ToUpper();
            }
        }

        public int LevelCount
        {
            get { return QualitySettings.names.Length; }
        }

        public void OnQualityClick(int value)
        {
            dispatcher.Dispatch(QualitySelectorEvent.Update, value);
        }
    }
}
