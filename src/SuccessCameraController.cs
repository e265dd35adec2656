/*
 * The camera of a finished level. FinishPointMediator gives it the car as Target and turns the follow
 * camera off: it then looks at the car and, while rotateAround is set, circles it. CameraEffect
 * brings the camera in from where the follow camera left it to a close shot of the car.
 */
using UnityEngine;

public class SuccessCameraController : MonoBehaviour
{
    private const float OrbitSpeed = 20f;
    private const float ShotDistance = 6f;
    private const float ShotHeight = 2f;
    private const float EffectDuration = 1.5f;

    public Transform Target;
    public bool rotateAround;

    private float _effectTime = EffectDuration;
    private float _startDistance;
    private float _startHeight;

    public void CameraEffect()
    {
        if (Target == null)
        {
            return;
        }

        Vector3 offset = transform.position - Target.position;
        _startHeight = offset.y;
        offset.y = 0;
        _startDistance = offset.magnitude;
        _effectTime = 0;
    }

    private void LateUpdate()
    {
        if (Target == null)
        {
            return;
        }

        if (_effectTime < EffectDuration)
        {
            _effectTime += Time.deltaTime;
            float progress = Mathf.SmoothStep(0, 1, _effectTime / EffectDuration);

            Vector3 flat = transform.position - Target.position;
            flat.y = 0;
            Vector3 direction = flat.sqrMagnitude > 0.0001f ? flat.normalized : -Target.forward;

            transform.position = Target.position
                + direction * Mathf.Lerp(_startDistance, ShotDistance, progress)
                + Vector3.up * Mathf.Lerp(_startHeight, ShotHeight, progress);
        }

        if (rotateAround)
        {
            transform.RotateAround(Target.position, Vector3.up, OrbitSpeed * Time.deltaTime);
        }

        transform.LookAt(Target.position);
    }
}
