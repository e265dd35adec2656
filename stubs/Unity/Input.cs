/*
 * Stand-in for the Unity engine (Input): keys and typed text, set by the host for one frame; the
 * mouse, touches, axes and the accelerometer as the game reads them.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _releaseAfterFrame = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static List<Touch> _touches = new List<Touch>();

        public static string inputString { get; private set; } = "";
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        /// <summary>
        /// The flag is only stored. SetTouch always leaves exactly one touch whatever its value, so
        /// nothing here ever reports more than one finger.
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>The host: a key pressed for one frame.</summary>
        public static void PressKey(KeyCode key)
        {
            _down.Add(key);
            _held.Add(key);
            _releaseAfterFrame.Add(key);
        }

        /// <summary>The host: a key (or mouse button) pressed and held until ReleaseKey.</summary>
        public static void HoldKey(KeyCode key)
        {
            _down.Add(key);
            _held.Add(key);
        }

        /// <summary>The host: a held key released during the next frame.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            _held.Remove(key);
            _up.Add(key);
        }

        /// <summary>The host: text typed during the next frame.</summary>
        public static void Type(string text)
        {
            inputString += text;
        }

        /// <summary>The host: the first finger at a screen position, in a phase (Began, Moved, Ended), for the next frame.</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            _touches = new List<Touch> { new Touch { position = position, phase = phase } };
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _up.Clear();
            foreach (KeyCode key in _releaseAfterFrame)
            {
                _held.Remove(key);
                _up.Add(key);
            }
            _releaseAfterFrame.Clear();
            inputString = "";
            _touches = _touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToList();
        }

        public static bool GetKey(KeyCode key)
        {
            return _held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _up.Contains(key);
        }

        public static bool anyKeyDown
        {
            // typed text went down as keys too
            get { return _down.Count > 0 || inputString.Length > 0; }
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        /// <summary>
        /// No code in this stub fills the axis table, so every axis name reads 0. Unity reads
        /// device input for a configured axis and throws an ArgumentException for one not set up in
        /// the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return _axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static Touch[] touches
        {
            get { return _touches.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            return _touches[index];
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        RightCommand = 309,
        LeftCommand = 310,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
