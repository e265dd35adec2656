/*
 * Camera events: focus on a target, or a change of camera type.
 */
namespace Assets.Scripts.View.Garage
{
    public enum CameraEvent
    {
        FocusToTarget,
        CameraTypeChanged
    }
}
