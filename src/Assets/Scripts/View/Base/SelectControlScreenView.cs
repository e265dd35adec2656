/*
 * Shows the chosen control scheme by swapping in a prefab from Resources named after the
 * ControlType. Scheme clicks, the confirm button and the Escape key are turned into events for the
 * mediator.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using JetBrains.Annotations;
using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Base
{
    public class SelectControlScreenView : EventView
    {
        public RectTransform ControlTypeContainer;

        private GameObject _typeObject;

        public Assets.Scripts.Enum.ControlType ControllerType
        {
            set
            {
                // The previous instance is destroyed before loading, so a missing resource leaves
                // the container empty.
                if (_typeObject != null)
                    Destroy(_typeObject);

                // The path is built from the enum name, so a value named A loads
                // GUI/Controls/ControllerTypeA.
                GameObject go = Resources.Load<GameObject>("GUI/Controls/ControllerType" + value);
                if (go == null)
                    return;

                _typeObject = Instantiate(go);
                // Passing false keeps the prefab's local layout values instead of its world
                // position; the scale is then forced to one.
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

        [UsedImplicitly]
        private void Update()
        {
            // Escape raises the same Close event as the confirm button.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(SelectControllerScreenEvent.Close);
            }
        }
    }
}
