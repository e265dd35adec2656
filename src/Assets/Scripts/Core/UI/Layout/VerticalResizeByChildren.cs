/*
 * A box that takes the height of its content: Resize() sets its RectTransform's height to the span
 * of its active children, from the top edge of the highest to the bottom edge of the lowest.
 */
using UnityEngine;

namespace Assets.Scripts.Core.UI.Layout
{
    public class VerticalResizeByChildren : MonoBehaviour
    {
        public void Resize()
        {
            float top = 0f;
            float bottom = 0f;
            bool first = true;

            foreach (Transform child in transform)
            {
                RectTransform rect = child as RectTransform;
                if (rect == null || !child.gameObject.activeSelf)
                {
                    continue;
                }

                float childTop = rect.localPosition.y + rect.rect.yMax;
                float childBottom = rect.localPosition.y + rect.rect.yMin;
                if (first || childTop > top)
                {
                    top = childTop;
                }
                if (first || childBottom < bottom)
                {
                    bottom = childBottom;
                }
                first = false;
            }

            ((RectTransform)transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, top - bottom);
        }
    }
}
