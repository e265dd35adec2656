/*
 * Stand-in for the Unity engine's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems):
 * no rendering; labels, images, buttons, toggles, sliders and scroll views are data plus events. A tap
 * from the host goes through Pointer.Tap: pointer down, up and click on the tapped object, which a
 * Button turns into onClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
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

        public bool used { get; private set; }

        public void Use()
        {
            used = true;
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject selectedObject { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance { get; set; }
        public Vector3 worldPosition { get; set; }
        public Vector2 screenPosition { get; set; }
        public bool isValid
        {
            get { return gameObject != null; }
        }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        public static EventSystem current
        {
            get { return _current != null ? _current : null; }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>The object under the pointer, set by the host while it taps or drags a UI object.</summary>
        public GameObject pointerOver { get; set; }

        private void OnEnable()
        {
            _current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return pointerOver != null;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return IsPointerOverGameObject();
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (pointerOver != null)
            {
                raycastResults.Add(new RaycastResult { gameObject = pointerOver });
            }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static EventFunction<IPointerUpHandler> pointerUpHandler = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick((PointerEventData)e);
        public static EventFunction<IPointerExitHandler> pointerExitHandler = (h, e) => h.OnPointerExit((PointerEventData)e);
        public static EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag((PointerEventData)e);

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

    /// <summary>The host's pointer: a tap or a drag on a UI object, as the event system would deliver it.</summary>
    public static class Pointer
    {
        public static void Tap(GameObject target)
        {
            Tap(target, Vector2.zero);
        }

        public static void Tap(GameObject target, Vector2 position)
        {
            Down(target, position);
            Up(target, position, true);
        }

        public static void Down(GameObject target, Vector2 position)
        {
            var data = Data(target, position);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
        }

        public static void Up(GameObject target, Vector2 position, bool click)
        {
            var data = Data(target, position);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
            if (click)
            {
                ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
            }
            if (EventSystem.current != null)
            {
                EventSystem.current.pointerOver = null;
            }
        }

        public static void Drag(GameObject target, Vector2 from, Vector2 to)
        {
            var data = Data(target, to);
            data.delta = to - from;
            data.dragging = true;
            ExecuteEvents.Execute(target, data, ExecuteEvents.dragHandler);
        }

        private static PointerEventData Data(GameObject target, Vector2 position)
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.pointerOver = target;
            }
            return new PointerEventData(EventSystem.current) { position = position, pressPosition = position, pointerPress = target, pointerEnter = target, clickCount = 1 };
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material { get; set; }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public virtual void SetAllDirty()
        {
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            color = new Color(color.r, color.g, color.b, alpha);
        }

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            color = targetColor;
        }
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public class Font : Object
    {
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool resizeTextForBestFit;
        public bool supportRichText = true;
        public Font font;
        public float lineSpacing = 1f;

        public float preferredWidth
        {
            get { return (text ?? "").Length * fontSize * 0.5f; }
        }

        public float preferredHeight
        {
            get { return fontSize * 1.2f * ((text ?? "").Count(c => c == '\n') + 1); }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1f;
        public Type type;
        public bool preserveAspect;
        public FillMethod fillMethod;
        public bool fillClockwise = true;

        public void SetNativeSize()
        {
        }

        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Transition transition = Transition.ColorTint;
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

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }

        public virtual void Select()
        {
        }

        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1f, fadeDuration = 0.1f }; }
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
        public ToggleGroup group;
        public Graphic graphic;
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

        public void SetIsOnWithoutNotify(bool value)
        {
            _isOn = value;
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

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
    }

    public class Slider : Selectable, IDragHandler
    {
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public RectTransform fillRect;
        public RectTransform handleRect;
        public Direction direction;
        private float _value;

        public float value
        {
            get { return _value; }
            set { Set(value, true); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, _value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }

        public void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        private void Set(float input, bool notify)
        {
            float clamped = Mathf.Clamp(input, Mathf.Min(minValue, maxValue), Mathf.Max(minValue, maxValue));
            if (wholeNumbers)
            {
                clamped = Mathf.Round(clamped);
            }
            if (_value == clamped)
            {
                return;
            }
            _value = clamped;
            if (notify)
            {
                onValueChanged.Invoke(clamped);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                value += eventData.delta.x / 100f * (maxValue - minValue);
            }
        }

        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }
    }

    public class Scrollbar : Selectable
    {
        public float value;
        public float size;
        public ScrollEvent onValueChanged = new ScrollEvent();

        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }
    }

    public class ScrollRect : UIBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public bool inertia = true;
        public MovementType movementType;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        private Vector2 _normalizedPosition;

        public Vector2 velocity { get; set; }

        public Vector2 normalizedPosition
        {
            get { return _normalizedPosition; }
            set
            {
                _normalizedPosition = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
                onValueChanged.Invoke(_normalizedPosition);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return _normalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, _normalizedPosition.y); }
        }

        public float verticalNormalizedPosition
        {
            get { return _normalizedPosition.y; }
            set { normalizedPosition = new Vector2(_normalizedPosition.x, value); }
        }

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            normalizedPosition = _normalizedPosition - new Vector2(horizontal ? eventData.delta.x / 1000f : 0f, vertical ? eventData.delta.y / 1000f : 0f);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent;
        public int characterLimit;

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }
    }

    public class Dropdown : Selectable
    {
        public int value;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        public void ClearOptions()
        {
            options.Clear();
        }

        public void AddOptions(List<string> labels)
        {
            options.AddRange(labels.Select(l => new OptionData { text = l }));
        }

        public class OptionData
        {
            public string text { get; set; }
            public Sprite image { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }

    public class RectMask2D : UIBehaviour
    {
    }

    public class Outline : UIBehaviour
    {
        public Color effectColor;
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor;
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth;
        public float minHeight;
        public float preferredWidth;
        public float preferredHeight;
        public float flexibleWidth;
        public float flexibleHeight;
        public bool ignoreLayout;
    }

    public class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;
        public bool childControlWidth;
        public bool childControlHeight;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;

        public enum Constraint
        {
            Flexible,
            FixedColumnCount,
            FixedRowCount
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public FitMode horizontalFit;
        public FitMode verticalFit;

        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize
        }
    }

    public class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio = 1f;
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
        public Vector2 referenceResolution = new Vector2(1280, 720);
        public ScaleMode uiScaleMode;
        public float scaleFactor = 1f;

        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }

        public static void MarkLayoutForRebuild(RectTransform rect)
        {
        }
    }
}

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public float planeDistance { get; set; } = 100f;

        public static void ForceUpdateCanvases()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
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
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
