/*
 * Stand-in for TextMesh Pro (TMPro): a 3D text component with its text and font materials; no
 * rendering.
 */
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Material fontMaterial = new Material();
        public Material fontSharedMaterial = new Material();
    }
}
