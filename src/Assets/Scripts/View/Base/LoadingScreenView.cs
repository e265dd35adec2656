/*
 * Holds the slider that LoadingScreenMediator steps through its range as a looping bar.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace Assets.Scripts.View.Base
{
    public class LoadingScreenView : EventView
    {
        public Slider LoadingBar;
    }
}
