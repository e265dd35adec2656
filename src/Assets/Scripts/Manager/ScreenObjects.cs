/*
 * Serializable pair that links a GameElement value to the prefab used for it.
 */
using System;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using UnityEngine;

namespace Assets.Scripts.Manager
{
    [Serializable]
    public struct ScreenObjects
    {
        public GameElement popupEnum;
        public GameObject popupPrefab;
    }
}
