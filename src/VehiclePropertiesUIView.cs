/*
 * Tweens two stat sliders toward target values with DOTween and scales their containers in or out.
 * Start sets both sliders to zero, so the first InitializeSlider call animates up from empty.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class VehiclePropertiesUIView : EventView
{
    public Slider powerSlider;
    public Slider speedSlider;
    public Transform powerTransform;
    public Transform speedTransform;

    private Tween powerSliderTween;
    private Tween speedSliderTween;

    public VehiclePropertiesUIView()
    {
    }

    protected override void Start()
    {
        base.Start();

        powerSlider.value = 0;
        speedSlider.value = 0;
    }

    public void InitializeSlider(float power, float speed)
    {
        if (powerSliderTween != null)
        {
            powerSliderTween.Kill(true);
        }
        if (speedSliderTween != null)
        {
            speedSliderTween.Kill(true);
        }
        // Each slider tweens from its current value to the target over 0.5 seconds. The tween
        // handles are kept so the next call can kill one that is still running.
        powerSliderTween = DOTween.To(() => powerSlider.value, (x) => powerSlider.value = x, power, 0.5f);
        speedSliderTween = DOTween.To(() => speedSlider.value, (x) => speedSlider.value = x, speed, 0.5f);
    }

    public void UnHide()
    {
        // Showing and hiding scale both containers uniformly over 0.3 seconds. The slider values
        // stay as they are while hidden.
        powerTransform.DOScale(1, 0.3f);
        speedTransform.DOScale(1, 0.3f);
    }

    public void Hide()
    {
        powerTransform.DOScale(0, 0.3f);
        speedTransform.DOScale(0, 0.3f);
    }
}
