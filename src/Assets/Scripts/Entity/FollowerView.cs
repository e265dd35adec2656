/*
 * Empty view that gives FollowerMediator an object to bind to.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class FollowerView : EventView
    {
    }
}
