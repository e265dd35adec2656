/*
 * Scene root that creates the main StrangeIoC context on Awake, using itself as context view.
 */
using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;

namespace Assets.Scripts.Bootstrap
{
    public class MainBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            context = new MainContext(this);
        }
    }
}
