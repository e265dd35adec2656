/*
 * Scene root that builds the environment StrangeIoC context on Awake, with itself as the context
 * view.
 */
using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;

namespace Assets.Scripts.Bootstrap
{
    public class EnvironmentBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            context = new EnvironmentContext(this);
        }
    }
}
