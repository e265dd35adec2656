/*
 * Sets the camera's field of view from its aspect ratio once at start, then rewrites that stored
 * value every frame.
 */
using System.Collections;
using UnityEngine;

public class CameraAspectRatioAdapter : MonoBehaviour
{
    private Camera _camera;

    public float minimumFov;
    public float defaultFieldOfView;

    void Start()
    {
        Calculate();
    }

    IEnumerator Recalculate()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);

            Calculate();
        }
    }


    private void Calculate()
    {
        var widescreenAspectRatio = 16 / 9f;
        var standartAspectRatio = 4 / 3f;

        float fieldOfViewAugment = 9;

        _camera = GetComponent<Camera>();

        var currentAspectRatioDif = _camera.aspect - standartAspectRatio;

        // InverseLerp clamps, so 4:3 or narrower gives ratio 1 after inversion and adds the full 9
        // degrees, 16:9 or wider adds none, and aspect 1.556 adds 4.5.
        var ratio = Mathf.InverseLerp(standartAspectRatio, widescreenAspectRatio, _camera.aspect);

        ratio = 1 - ratio;

        _camera.fieldOfView = minimumFov + Mathf.Lerp(0, fieldOfViewAugment, ratio);

        defaultFieldOfView = _camera.fieldOfView;
    }

    void Update()
    {
        // Any other script changing the field of view is overridden here every frame.
        _camera.fieldOfView = defaultFieldOfView;
    }
}
