/*
 * An empty mediator that binds GhostCarView to the mediation system with no behavior of its own.
 */
namespace GhostCar
{
    using strange.extensions.mediation.impl;

    public class GhostCarTestingMediator : EventMediator<GhostCarView>
    {
    }
}
