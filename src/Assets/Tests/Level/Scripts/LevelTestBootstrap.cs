/*
 * Unity view that creates the LevelTestContext in Awake for the level test scene.
 */
using JetBrains.Annotations;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Level.Scripts
{
    public class LevelTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            context = new LevelTestContext(this);
        }
    }
}
