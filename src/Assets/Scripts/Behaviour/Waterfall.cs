/*
 * Scrolls the main texture of the renderer's third material vertically, so at speed 0.5 the offset
 * reaches y = 2 after four seconds.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Behaviour
{
    public class Waterfall : MonoBehaviour
    {
        private Renderer _renderer;
        public float scrollSpeed = 0.5f;
        private Vector2 offset;

        [UsedImplicitly]
        private void Start()
        {
            _renderer = GetComponent<Renderer>();
            offset = Vector2.zero;
        }

        [UsedImplicitly]
        private void Update()
        {
            // The offset comes from absolute time rather than being accumulated, so it never
            // drifts and can be recomputed at any frame.
            offset.y = Time.time * scrollSpeed;
            _renderer.materials[2].SetTextureOffset("_MainTex", offset);
        }
    }
}
