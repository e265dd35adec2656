/*
 * Touch button built on the pedal base view. Pointer down sets pressed and the pressed state.
 * Pointer up sets the released state and clears the flag. Sliding off the button clears the flag
 * only, leaving the pedal state until pointer up.
 */
using Assets.Scripts.View.Game.Control;
using UnityEngine.EventSystems;

public class SteeringButton : BasePedalView, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public bool pressed;
    
    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
        SetPedalPressedState();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        pressed = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SetPedalReleasedState();
        pressed = false;
    }
}
