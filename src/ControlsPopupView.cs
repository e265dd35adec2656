/*
 * Shows one control-layout preview at a time inside ControlTypeContainer and forwards button
 * clicks to its mediator as SelectControllerScreenEvent events.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using Assets.Scripts.Enum;

public class ControlsPopupView : EventView
{
    public RectTransform ControlTypeContainer;

    private GameObject _typeObject;
    

    public ControlType ControllerType
    {
        set
        {
            if (_typeObject != null)
            {
                Destroy(_typeObject);
            }
            // The prefab path is built from the enum name, so ControlType.A loads
            // GUI/Controls/ControllerTypeA; a missing prefab leaves the container empty because
            // the old preview is already destroyed.
            var go = Resources.Load<GameObject>("GUI/Controls/ControllerType" + value);

            if (go == null)
            {
                return;
            }

            _typeObject = Instantiate(go);
            _typeObject.transform.SetParent(ControlTypeContainer, false);
            _typeObject.transform.localScale = Vector3.one;
        }
    }

    public void OnControllerTypeClick(int value)
    {
        dispatcher.Dispatch(SelectControllerScreenEvent.Update, value);
    }

    public void OnConfirm()
    {
        dispatcher.Dispatch(SelectControllerScreenEvent.Close);
    }
}
