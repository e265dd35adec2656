/*
 * Each frame eases the steer input toward -1 while the left button is held, toward 1 for the
 * right, and back to 0 otherwise; left wins if both are pressed.
 */
using EVP;
using strange.extensions.mediation.impl;
using UnityEngine;

public class ButtonSteeringView : EventView
{
    public SteeringButton leftButton;
    public SteeringButton rightButton;
    public VehicleController controller;

    void Update()
    {
        if (controller != null)
        {
            if (leftButton.pressed)
            {
                controller.steerInput = Mathf.Lerp(controller.steerInput, -1, Time.deltaTime * 2.1f);
            }
            else if (rightButton.pressed)
            {
                controller.steerInput = Mathf.Lerp(controller.steerInput, 1, Time.deltaTime * 2.1f);
            }
            else
            {
                // The centring factor of 6.5 against 2.1 for turning makes release about three
                // times faster; at 60 fps each frame closes roughly 11% of the gap.
                controller.steerInput = Mathf.Lerp(controller.steerInput, 0, Time.deltaTime * 6.5f);
            }
        }
    }
}
