/*
 * Keeps this object facing the main camera each frame by setting its forward axis opposite the
 * camera's forward.
 */
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class Billboard : MonoBehaviour
    {
        private Transform mCameraTransform;
        private Material mSpriteMaterial;

        private void Start()
        {
            mCameraTransform = Camera.main.transform;
        }

        private void Update()
        {
            transform.forward = -mCameraTransform.forward;
        }
    }
}
