/*
 * Draws a wire sphere of radius size in color at the object, in the Scene view for every object,
 * not only selected ones.
 */
using UnityEngine;
using JetBrains.Annotations;

namespace Assets.Scripts.Gizmoos
{
    public class RampGizmo : MonoBehaviour
    {
        public Color color = Color.red;
        public float size = 2f;

        [UsedImplicitly]
        private void OnDrawGizmos()
        {
            Gizmos.color = color;
            Gizmos.DrawWireSphere(transform.position, size);
        }
    }
}
