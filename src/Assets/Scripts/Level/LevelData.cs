/*
 * ScriptableObject asset holding a level's start and finish poses plus lists of road names,
 * positions, rotations and collectible names, which Unity serializes with the asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Level
{
    [System.Serializable]
    public class LevelData : ScriptableObject
    {
        public Vector3 StartPosition;
        public Quaternion StartRotation;

        public Vector3 FinishPosition;
        public Quaternion FinishRotation;
        
        public List<string> Road = new List<string>();
        public List<Vector3> Positions = new List<Vector3>();
        public List<Quaternion> Rotations = new List<Quaternion>();
        public List<string> Collectibles = new List<string>();
    }
}
