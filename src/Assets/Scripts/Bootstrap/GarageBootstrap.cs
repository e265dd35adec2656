/*
 * Scene root that creates the garage StrangeIoC context on Awake, using itself as context view.
 */
using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;

namespace Assets.Scripts.Bootstrap
{
    public class GarageBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            context = new GarageContext(this);
        }
    }
}
