/*
 * Unity view that creates a CarTestContext in Awake, which maps and starts the car test bindings.
 */
using JetBrains.Annotations;
using strange.extensions.context.impl;

namespace Assets.Tests.Car.Scripts
{
    public class CarTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            context = new CarTestContext(this);
        }
    }
}
