/*
 * Fills two stat sliders from the injected vehicle's VehicleController and hides or shows them as
 * shop tabs change. The sliders are filled on registration when a vehicle already exists, and
 * again on every CarLoaded event. A tab opened with a non-zero shop type scales them away. Closing
 * a tab, or opening the zero type, scales them back in.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class VehiclePropertiesUIMediator : EventMediator<VehiclePropertiesUIView>
{
    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    public VehiclePropertiesUIMediator()
    {
    }

    public override void OnRegister()
    {
        dispatcher.AddListener(Assets.Scripts.Event.ScreenEvent.OpenTab, OnTabOpen);
        dispatcher.AddListener(Assets.Scripts.Event.ScreenEvent.CloseTab, OnTabClose);
        dispatcher.AddListener(GameEvent.CarLoaded, OnCarLoaded);

        if (vehicleModel.Vehicle != null)
        {
            InitializeSliders();            
        }
    }

    private void OnTabClose(IEvent payload)
    {
        view.UnHide();
    }

    private void OnTabOpen(IEvent payload)
    {
        // The OpenTab payload is cast to ShopType. Only the zero value shows the sliders; every
        // other value hides them.
        if ((Assets.Scripts.View.Menu.ShopType)payload.data != 0)
        {
            view.Hide();
        } else
        {
            view.UnHide();
        }
    }

    private void InitializeSliders()
    {
        VehicleController vehicleController = vehicleModel.Vehicle.GetComponent<VehicleController>();
        float power = vehicleController.maxSpeedForward;
        // Power maps maxSpeedForward linearly to the slider scale. A maxSpeedForward of 20 gives a
        // target of (20 - 8) * 8 = 96.
        power -= 8f;
        power *= 8f;

        // The second slider receives the nitro tank capacity unchanged.
        float speed = vehicleController.nosTankCapacity;

        view.InitializeSlider(power, speed);
    }

    private void OnCarLoaded(IEvent payload)
    {
        InitializeSliders();
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(Assets.Scripts.Event.ScreenEvent.OpenTab, OnTabOpen);
        dispatcher.RemoveListener(Assets.Scripts.Event.ScreenEvent.CloseTab, OnTabClose);
        dispatcher.RemoveListener(GameEvent.CarLoaded, OnCarLoaded);
    }
}
