using UnityEngine;
using UnityEngine.Rendering;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class FollowerView : EventView
    {
    }
}
