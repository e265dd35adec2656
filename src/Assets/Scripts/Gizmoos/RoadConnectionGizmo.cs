/*
 * Draws a small green arrow along the object's forward axis in the Scene view: a 0.2-long shaft
 * and two 0.2-long head strokes.
 */
using UnityEngine;
using JetBrains.Annotations;

namespace Assets.Scripts.Gizmoos
{
    public class RoadConnectionGizmo : MonoBehaviour
    {
        float arrowHeadAngle = 30.0f;
        float arrowHeadLength = 0.2f;

        [UsedImplicitly]
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.green;

            Gizmos.DrawRay(transform.position, transform.forward * arrowHeadLength);
            // Each stroke is forward turned by 180±30 degrees about Y, so both lean back from the
            // shaft's tip at 30 degrees.
            var right = Quaternion.LookRotation(transform.forward) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * new Vector3(0, 0, 1);
            var left = Quaternion.LookRotation(transform.forward) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * new Vector3(0, 0, 1);

            Gizmos.DrawRay(transform.position + (transform.forward) * arrowHeadLength, right * arrowHeadLength);
            Gizmos.DrawRay(transform.position + (transform.forward) * arrowHeadLength, left * arrowHeadLength);
        }
    }
}
