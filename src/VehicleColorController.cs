/*
 * Applies car paint presets to one material by writing its hue, saturation, brightness and
 * contrast floats. Hue is always set at once. With animation, saturation restarts from zero and
 * rises over 0.3 seconds, while brightness and contrast tween over 0.6 seconds. Only the contrast
 * tween's update callback writes the three values to the material. A lookup by an unknown id falls
 * back to a new VehicleColor instance.
 */
using System.Collections.Generic;
using Assets.ScriptableObjects;
using DG.Tweening;
using UnityEngine;
using strange.extensions.mediation.impl;

public class VehicleColorController : EventView
{
    public List<VehicleColor> Colors;

    public Material colorMaterial;

    public VehicleColor defaultColor;

    public VehicleColor GetItem(string id)
    {
        // The first preset with a matching id wins. No match returns a freshly created instance
        // instead of null, so callers get that instance's field values.
        var _item = Colors.Find(item => item.id == id);
        if (_item == null)
        {
            return ScriptableObject.CreateInstance<VehicleColor>();
        }
        return _item;
    }

    public void ChangeColor(VehicleColor vehicleColor, bool animate = true)
    {
        if (colorMaterial == null)
        {
            return;
        }

        // The current hue is read but the new hue is written directly, without a tween.
        float currentHue = colorMaterial.GetFloat("_Hue");

        float _saturation = colorMaterial.GetFloat("_Saturation");
        float _brightness = colorMaterial.GetFloat("_Brightness");
        float _contrast = colorMaterial.GetFloat("_Contrast");

        colorMaterial.SetFloat("_Hue", vehicleColor.hue);

        if (animate)
        {
            // Saturation starts from zero, not from the material's current value.
            _saturation = 0;
            DOTween.To(() => _saturation, (x) => _saturation = x, vehicleColor.saturation, 0.3f);

            DOTween.To(() => _brightness, (x) => _brightness = x, vehicleColor.brightness, 0.6f);

            // This is the only tween with an OnUpdate, so all three floats reach the material only
            // while it runs. Saturation finishes at 0.3 seconds and is written at its final value
            // until 0.6 seconds.
            DOTween.To(() => _contrast, (x) => _contrast= x, vehicleColor.contrast, 0.6f).OnUpdate(() =>
            {
                // The check skips writes if the material reference is missing while the tween
                // runs.
                if(colorMaterial != null)
                {
                    colorMaterial.SetFloat("_Saturation", _saturation);
                    colorMaterial.SetFloat("_Brightness", _brightness);
                    colorMaterial.SetFloat("_Contrast", _contrast);
                }
            });
        }
        else
        {
            colorMaterial.SetFloat("_Saturation", vehicleColor.saturation);
            colorMaterial.SetFloat("_Brightness", vehicleColor.brightness);
            colorMaterial.SetFloat("_Contrast", vehicleColor.contrast);
        }
    }

    public void KillPaintingTweens()
    {
        // Kills every active DOTween tween, not only the paint tweens, without completing them.
        DOTween.KillAll(false);
    }

    public void ChangeColorById(string colorId, bool animate = true)
    {
        ChangeColor(GetItem(colorId), animate);
    }
}
