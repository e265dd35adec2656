/*
 * Destroys each child of a transform, returning it for chaining; Destroy completes at frame end.
 */
using UnityEngine;

public static class CommonExtensions
{
    public static Transform ClearChilds(this Transform transform)
    {
        foreach (Transform child in transform)
        {
            Object.Destroy(child.gameObject);
        }

        return transform;
    }
}
