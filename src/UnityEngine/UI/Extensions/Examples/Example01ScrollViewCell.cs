/*
 * Example01 carousel cell: shows a DTO's message and maps the cell's scroll position onto a frozen
 * frame of an Animator state named scroll.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// It is an example of a cell that inherits "FancyScrollViewCell"
    /// </summary>
    public class Example01ScrollViewCell : FancyScrollViewCell<Example01CellDto>
    {
        [SerializeField]
        private Animator animator = default;
        [SerializeField]
        private Text message = default;

        /// <summary>
        /// Hashed once per cell, so each UpdatePosition call can use the hash instead of the state
        /// name.
        /// </summary>
        private readonly int scrollTriggerHash = Animator.StringToHash("scroll");

        void Start()
        {
            // Stretches the cell over its whole parent, then places it at position 0.
            var rectTransform = transform as RectTransform;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchoredPosition3D = Vector3.zero;

            UpdatePosition(0f);
        }

        public override void UpdateContent(Example01CellDto itemData)
        {
            message.text = itemData.Message;
        }

        public override void UpdatePosition(float position)
        {
            // The position is used as normalized time, so 0.5 shows the midpoint frame of the
            // state; speed 0 keeps the Animator from playing on past that frame.
            animator.Play(scrollTriggerHash, -1, position);
            animator.speed = 0;
        }
    }
}
