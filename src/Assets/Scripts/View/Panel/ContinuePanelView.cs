/*
 * Shows the continue offer's countdown and price, and turns its four button clicks into
 * ContinuePanelEvent dispatches for the mediator. The mediator also reads the exposed labels and
 * buttons directly.
 */
using System.Text;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
    public class ContinuePanelView : EventView
    {
        public Text TimeLabel;
        public Text PriceLabel;
        public Text LastCheckPointTimeLabel;
        public GameObject PayButton;
        public GameObject WatchButton;

        public int Time
        {
            set
            {
                // Formats whole seconds as mm:ss with two-digit fields, so 10 gives 00:10 and 75
                // gives 01:15. A value of 6000 or more gives a minute field wider than two digits.
                var min = value / 60;
                var sec = value % 60;
                var stringBuilder = new StringBuilder();
                stringBuilder.Remove(0, stringBuilder.Length);
                stringBuilder.Append(min.ToString("00"));
                stringBuilder.Append(":");
                stringBuilder.Append(sec.ToString("00"));
                TimeLabel.text = stringBuilder.ToString();
            }
        }

        public int Price
        {
            set { PriceLabel.text = value.ToString(); }
        }

        public void OnWatchClick()
        {
            dispatcher.Dispatch(ContinuePanelEvent.Watch);
        }

        public void OnPayClick()
        {
            dispatcher.Dispatch(ContinuePanelEvent.Pay);
        }

        public void OnRetryClick()
        {
            dispatcher.Dispatch(ContinuePanelEvent.Retry);
        }
    
        public void OnCloseClick()
        {
            dispatcher.Dispatch(ContinuePanelEvent.Close);
        }
    }
}
