/*
 * Holds references for a level. LevelMediator fills StartPoint and FinishPoint at runtime from the
 * lines spawned under levelContainerRoot.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class LevelView : EventView
    {
        public Transform StartPoint;
        public Transform FinishPoint;
        public Transform levelContainerRoot;

        public int Concept;
        public float GourndY;
        public EVP.GroundMaterialManager gmm;
    }
}
