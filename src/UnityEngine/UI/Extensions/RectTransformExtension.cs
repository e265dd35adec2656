/*
 * Maps where one RectTransform sits on screen into an anchoredPosition for another RectTransform,
 * so an element can be moved onto a point from a different hierarchy.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	public static class RectTransformExtension
	{

		public static Vector2 switchToRectTransform (this RectTransform from,  RectTransform to)
		{
			Vector2 localPoint;
			Vector2 fromPivotDerivedOffset = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
			// A null camera means both rects are treated as lying on an overlay canvas.
			Vector2 screenP = RectTransformUtility.WorldToScreenPoint(null, from.position);
			screenP += fromPivotDerivedOffset;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, null, out localPoint);
			Vector2 pivotDerivedOffset = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin, to.rect.height * to.pivot.y + to.rect.yMin);
			return to.anchoredPosition + localPoint - pivotDerivedOffset;
		}
	}
}
