using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Panel
{
    public class RateUsPanelView : EventView
    {
        internal const string ResultEvent = "RESULT_EVENT";

        internal const short Rate = 0;
        internal const short Later = 1;
        internal const short Dontask = 2;

        public void OnRateUsClick()
        {
            dispatcher.Dispatch(ResultEvent, Rate);
        }

        public void OnLaterClick()
        {
            dispatcher.Dispatch(ResultEvent, Later);
        }

        public void OnDontAskClick()
        {
            dispatcher.Dispatch(ResultEvent, Dontask);
        }

        [UsedImplicitly]
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
#if UNITY_IOS
                Application.Quit();
#else
                dispatcher.Dispatch(ResultEvent, Later);
#endif
            }
        }
    }
}
