/*
 * Scene root that builds the level StrangeIoC context on Awake, with itself as the context view.
 */
using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Bootstrap
{
    public class LevelBootstrap : ContextView
    {
        [UsedImplicitly]
        public void Awake()
        {
            context = new LevelContext(this);
        }
    }
}
