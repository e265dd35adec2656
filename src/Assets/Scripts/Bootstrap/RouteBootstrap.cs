/*
 * Scene root that builds the route StrangeIoC context on Awake, with itself as the context view.
 */
using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Bootstrap
{
    public class RouteBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            context = new RouteContext(this);
        }
    }
}
