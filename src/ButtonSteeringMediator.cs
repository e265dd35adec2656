/*
 * Mediator that gives the button steering view the player's vehicle controller and applies the
 * configured maximum steer angle of 120, both when a level starts and at registration if a vehicle
 * already exists.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using strange.extensions.mediation.impl;

public class ButtonSteeringMediator : EventMediator<ButtonSteeringView>
{
    private VehicleController _controller;

    [Inject]
    public IVehicleModel vehicleModel { get; set; }


    [Inject]
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public ISceneModel sceneModel { get; set; }

    [Inject]
    public IGameModel gameModel { get; set; }

    public override void OnRegister()
    {
        dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);

        if (vehicleModel.Vehicle != null)
        {
            OnStartLevel();
        }
    }

    void OnStartLevel()
    {
        // Nothing is assigned until the scene model reports the car loaded, so the view keeps
        // skipping its steering update.
        if (sceneModel.CarLoaded)
        {
            view.controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
            view.controller.maxSteerAngle = GameConfig.SteerMaxAngle;
        }
    }
}
