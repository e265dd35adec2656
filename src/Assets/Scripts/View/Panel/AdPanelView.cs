/*
 * Turns confirm, cancel and Escape presses into one ResultEvent that carries a short result code
 * for the mediator.
 */
namespace Assets.Scripts.View.Panel
{
    using JetBrains.Annotations;
    using strange.extensions.mediation.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class AdPanelView : EventView
    {
        internal const string ResultEvent = "RESULT_EVENT";

        /// <summary>
        /// Result codes; the mediator tests only for Confirm, so any other value counts as a
        /// cancel.
        /// </summary>
        internal const short Confirm = 0;

        internal const short Cancel  = 1;

        public Image Image;

        public void OnConfirmClick()
        {
            dispatcher.Dispatch(ResultEvent, Confirm);
        }

        public void OnCancelClick()
        {
            dispatcher.Dispatch(ResultEvent, Cancel);
        }

        [UsedImplicitly]
        private void Update()
        {
            if(Input.GetKeyDown(KeyCode.Escape))
                dispatcher.Dispatch(ResultEvent, Cancel);
        }
    }
}
