/*
 * Shows the selected language name in upper case. Button clicks are forwarded as Update events
 * carrying the direction value for the mediator.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace Assets.Scripts.View.Base
{
    public class LanguageSelectorView : EventView
    {
        public Text LanguageLabel;

        public string Language { set { LanguageLabel.text = value.ToUpper(); } }

        public void OnLanguageClick(int value)
        {
            dispatcher.Dispatch(LanguageSelectorEvent.Update, value);
        }
    }
}
