/*
 * Stand-in for the Unity engine's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems):
 * no rendering; labels, images, buttons, toggles and sliders are data plus events. A tap
 * from the host goes through Pointer.Tap: pointer down, up and click on the tapped object, which a
 * Button turns into onClick; on a world object with a collider, the mouse messages (OnMouseDown, OnMouseUp).
 * A finger held on an object (a pedal, the steering wheel) gets pointer down, then drags, then up and end drag.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// Declares no OnPointerExit, unlike Unity's interface, and nothing here sends an exit event.
    /// </summary>
    public interface IPointerExitHandler : IEventSystemHandler
    {
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }

        /// <summary>
        /// Does nothing, unlike Unity, where Use marks the event as used.
        /// </summary>
        public void Use()
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
    }

    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        public static EventSystem current
        {
            get { return _current != null ? _current : null; }
            set { _current = value; }
        }

        /// <summary>The object under the pointer, set by the host while it taps a UI object.</summary>
        public GameObject pointerOver { get; set; }

        private void OnEnable()
        {
            _current = this;
        }

        public bool IsPointerOverGameObject()
        {
            // True while the host's pointerOver is set, where Unity raycasts the current pointer
            // against the UI.
            return pointerOver != null;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (pointerOver != null)
            {
                // Adds one empty result for the object under the pointer, while Unity's results
                // carry the hit object and distance, one per hit.
                raycastResults.Add(new RaycastResult());
            }
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick((PointerEventData)e);
        public static EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag((PointerEventData)e);
        public static EventFunction<IEndDragHandler> endDragHandler = (h, e) => h.OnEndDrag((PointerEventData)e);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            foreach (T handler in target.GetComponents<T>())
            {
                if (handler is Behaviour behaviour && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                handled = true;
            }
            return handled;
        }
    }

    /// <summary>The host's pointer: a tap on a UI object, as the event system would deliver it.</summary>
    public static class Pointer
    {
        public static void Tap(GameObject target)
        {
            Tap(target, Vector2.zero);
        }

        public static void Tap(GameObject target, Vector2 position)
        {
            if (target.GetComponent<Collider>() != null)
            {
                // A world object: the camera's ray hits its collider, and the engine sends the mouse messages.
                foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
                {
                    Engine.Send(behaviour, "OnMouseDown", null);
                    // Unity also sends OnMouseUpAsButton when the press ends over the same
                    // collider, which this tap doesn't.
                    Engine.Send(behaviour, "OnMouseUp", null);
                }
                return;
            }
            Down(target, position);
            Up(target, position);
        }

        public static void Down(GameObject target, Vector2 position)
        {
            var data = Data(target, position);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
        }

        public static void Up(GameObject target, Vector2 position)
        {
            var data = Data(target, position);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
            if (EventSystem.current != null)
            {
                EventSystem.current.pointerOver = null;
            }
        }

        /// <summary>A finger held on the target moves to the position.</summary>
        public static void Drag(GameObject target, Vector2 position)
        {
            ExecuteEvents.Execute(target, Data(target, position), ExecuteEvents.dragHandler);
        }

        /// <summary>A finger that moved on the target is lifted there (after its pointer up).</summary>
        public static void EndDrag(GameObject target, Vector2 position)
        {
            ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current) { position = position }, ExecuteEvents.endDragHandler);
        }

        private static PointerEventData Data(GameObject target, Vector2 position)
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.pointerOver = target;
            }
            return new PointerEventData(EventSystem.current) { position = position };
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public bool preserveAspect;

        /// <summary>
        /// Empty here, while Unity sizes the rect to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public ColorBlock colors = ColorBlock.defaultColorBlock;

        public bool IsInteractable()
        {
            return interactable && isActiveAndEnabled;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white }; }
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                onClick.Invoke();
            }
        }

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool _isOn;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                isOn = !isOn;
            }
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    /// <summary>
    /// Unlike Unity's Slider, this one takes no drag, so Pointer.Drag leaves its value alone and
    /// only setting value moves it.
    /// </summary>
    public class Slider : Selectable
    {
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// Changing minValue or maxValue doesn't clamp the current value again, as Unity's Slider
        /// does.
        /// </summary>
        public float minValue;
        public float maxValue = 1f;
        private float _value;

        public float value
        {
            get { return _value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float clamped = Mathf.Clamp(input, Mathf.Min(minValue, maxValue), Mathf.Max(minValue, maxValue));
            if (_value == clamped)
            {
                return;
            }
            _value = clamped;
            onValueChanged.Invoke(clamped);
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }
    }

    /// <summary>A text field: a tap focuses it with its text selected, then typed text replaces the selection
    /// and is added at the end.</summary>
    public class InputField : Selectable, IPointerClickHandler
    {
        public string text = "";
        private bool _focused;
        private bool _allSelected;

        public void OnPointerClick(PointerEventData eventData)
        {
            _focused = IsInteractable();
            _allSelected = _focused;
        }

        private void Update()
        {
            if (!_focused || Input.inputString.Length == 0)
            {
                return;
            }
            if (_allSelected)
            {
                text = "";
                _allSelected = false;
            }
            // No onValueChanged or onEndEdit event fires here, while Unity's InputField raises
            // them on edits and when editing ends.
            text += Input.inputString;
        }

        private void OnDisable()
        {
            // Only disabling drops focus here, while Unity's field also loses it when the user
            // taps elsewhere.
            _focused = false;
        }
    }

    public class LayoutGroup : UIBehaviour
    {
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine
{

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores cam and always reports a hit, where Unity casts the screen point through the
            // camera onto the rect's plane and returns false when the ray misses it.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
