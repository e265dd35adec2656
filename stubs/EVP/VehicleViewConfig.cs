/*
 * Stand-in for EVP (Edy's Vehicle Physics): the per-vehicle camera settings that the game copies to
 * its follow camera (view distance, height and damping, and the default and nitro distance and
 * height).
 */
using UnityEngine;

namespace EVP
{
    public class VehicleViewConfig : MonoBehaviour
    {
        public float viewDistance = 4f;
        public float viewHeight = 2.7f;
        public float viewDamping = 3f;
        public float ViewHeightRatio = 0.5f;
        public float HeightDamping = 2f;
        public float RotationDamping = 3f;

        public float defaultDistance = 4f;
        public float defaultHeight = 2.7f;
        public float nosDistance = 3f;
        public float nosHeight = 2.25f;
    }
}
