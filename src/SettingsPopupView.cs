/*
 * UI side of the settings popup. The button handlers turn clicks into SettingsScreenEvent.Close
 * and Controllers on the view's own dispatcher, where the mediator listens. ControllerType sets
 * the translated label's key.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.View.Base;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopupView : EventView
{
    public Translate ButtonTranslator;
    public string ControllerTypeLanguageKeyPrefix = "ControllerType_";

    public string ControllerType
    {
        // Write-only. The value is joined to the prefix and passed to the translator as a language
        // key.
        set { ButtonTranslator.SetKey(ControllerTypeLanguageKeyPrefix + value);}
    }
    
    public void OnCloseClick()
    {
        dispatcher.Dispatch(SettingsScreenEvent.Close);
    }
    
    public void OnControllersClick()
    {
        dispatcher.Dispatch(SettingsScreenEvent.Controllers); 
    }
}
