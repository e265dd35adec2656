/*
 * Keeps RenderSettings.ambientLight equal to ambientColor while enabled, reapplying it any frame
 * something else changes it, and resets ambient light to white when disabled.
 */
using UnityEngine;

public class LightController : MonoBehaviour
{

    public Color ambientColor;

    void Start()
    {
        RenderSettings.ambientLight = ambientColor;
    }

    void OnEnable()
    {
        RenderSettings.ambientLight = ambientColor;
    }

    void Update()
    {
        if (ambientColor != RenderSettings.ambientLight)
        {
            RenderSettings.ambientLight = ambientColor;
        }
    }

    void OnDisable()
    {
        RenderSettings.ambientLight = Color.white;
    }

}
