/*
 * Draws a checkpoint marker in the Scene view: a yellow 4×2×2 wire box and an arrowhead pointing
 * against the object's forward axis.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Gizmoos
{
    public class CheckPointGizmo : MonoBehaviour
    {
        [UsedImplicitly]
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireCube(transform.position, new Vector3(4f, 2f, 2f));
            Vector3 finishLine = transform.position;
            finishLine.z = finishLine.z - 0.4f;

            var dir = transform.forward * -1;
            const float size = 1.4f;
            const float HEAD_ANGLE = 30;
            // Turning dir by 180±30 degrees gives two rays trailing back from finishLine + dir, so
            // the head's tip points along dir.
            var right = Quaternion.LookRotation(dir) * Quaternion.Euler(0, 180 + HEAD_ANGLE, 0) * new Vector3(0, 0, 1);
            var left = Quaternion.LookRotation(dir) * Quaternion.Euler(0, 180 - HEAD_ANGLE, 0) * new Vector3(0, 0, 1);

            Gizmos.DrawRay(finishLine + dir, right * size);
            Gizmos.DrawRay(finishLine + dir, left * size);
        }
    }
}
