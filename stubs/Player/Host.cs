/*
 * The host example (stand-in for the Unity player): builds the roots of a scene from its scene table
 * (Scenes/<name>.scene, in the placeholder prefab format), runs frames at 30 per second of game time,
 * carries out the input lines (tap, hold, release, point, key, type, drag, tilt, slide, enter, wait, show, quit), and
 * quits the way the application quits. It also starts the time server stand-in and points the game's time URL at it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using StandIns;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static class Host
    {
        private const float FrameTime = 1f / 30f;
        private static TimeServer _timeServer;
        private static Collider _pointed;
        private static readonly List<Finger> _fingers = new List<Finger>();

        /// <summary>A finger held on a UI object (`hold <name>`) until `release <name>`.</summary>
        private sealed class Finger
        {
            public GameObject target;
            public Vector2 position;
            public bool dragged;
        }

        public static string ScenesFolder
        {
            get { return Path.Combine(Application.dataPath, "..", "..", "stubs", "Player", "Scenes"); }
        }

        /// <summary>Starts the application on a scene, with its save kept in saveFolder, which is also the working
        /// folder: it plays the Unity project's folder, where the level editor reads and writes.</summary>
        public static void Start(string scene, string saveFolder)
        {
            Engine.Reset();
            _pointed = null;
            _fingers.Clear();
            Application.persistentDataPath = saveFolder;
            CopyMissing(Path.Combine(Application.dataPath, "ExternalAssets"), Path.Combine(saveFolder, "Assets", "ExternalAssets"));
            CopyMissing(Path.Combine(Application.streamingAssetsPath, "Android", "levels"), Path.Combine(saveFolder, "Assets", "ExternalAssets", "Levels"), "Level?.xml");
            CopyMissing(Path.Combine(Application.dataPath, "..", "SILEd"), Path.Combine(saveFolder, "SILEd"));
            Directory.SetCurrentDirectory(Directory.CreateDirectory(saveFolder).FullName);
            Application.QuitRequested = false;
            PlayerPrefs.Reload();
            if (_timeServer == null)
            {
                _timeServer = new TimeServer();
            }
            WWW.Redirects["https://currentmillis.com/"] = _timeServer.Url;
            SceneManager.SceneProvider = BuildScene;
            SceneManager.LoadSceneNow(scene, LoadSceneMode.Single);
        }

        /// <summary>Copies the project's files (the level editor's levels, the levels the bundle is built from, and its
        /// data) that the working folder does not have yet.</summary>
        private static void CopyMissing(string from, string to, string pattern = "*")
        {
            foreach (string file in Directory.Exists(from) ? Directory.GetFiles(from, pattern, SearchOption.AllDirectories) : new string[0])
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                if (!File.Exists(target))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
            }
        }

        /// <summary>The scene table: the roots of the named scene, or null when it has none.</summary>
        public static IEnumerable<GameObject> BuildScene(string name)
        {
            string file = Path.Combine(ScenesFolder, name + ".scene");
            return File.Exists(file) ? Prefab.Parse(File.ReadAllText(file), file) : null;
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !Application.QuitRequested; i++)
            {
                Engine.Step(FrameTime);
            }
        }

        /// <summary>Carries out one input line; returns what it prints.</summary>
        public static string Execute(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string argument = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "":
                    return null;
                case "tap":
                    GameObject target = GameObject.Find(argument);
                    if (target == null)
                    {
                        return "no active object named " + argument;
                    }
                    Pointer.Tap(target);
                    ClickInWorld(target);
                    Engine.Step(FrameTime);
                    return null;
                case "key":
                    // Keys held together: `key LeftControl+Z`.
                    foreach (string name in argument.Split('+'))
                    {
                        if (!System.Enum.TryParse(name, true, out KeyCode key))
                        {
                            return "no key " + name;
                        }
                        Input.PressKey(key);
                        if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6 && _pointed != null && Camera.main != null)
                        {
                            Input.mousePosition = Camera.main.WorldToScreenPoint(_pointed.transform.position);
                        }
                    }
                    Engine.Step(FrameTime);
                    return null;
                case "hold":
                    return Hold(argument, true);
                case "release":
                    return Hold(argument, false);
                case "point":
                    GameObject over = GameObject.Find(argument);
                    if (over == null || !PointAt(over))
                    {
                        return "no active object of the world named " + argument;
                    }
                    Engine.Step(FrameTime);
                    return null;
                case "type":
                    Input.Type(argument);
                    Engine.Step(FrameTime);
                    return null;
                case "drag":
                    return Drag(argument);
                case "tilt":
                    // The device tilted sideways: the accelerometer's x (-1 left .. 1 right) until the next tilt.
                    if (!float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float tilt))
                    {
                        return "unknown input: " + line;
                    }
                    Input.acceleration = new Vector3(tilt, Input.acceleration.y, Input.acceleration.z);
                    Engine.Step(FrameTime);
                    return null;
                case "slide":
                    string[] nameValue = argument.Split(' ');
                    UnityEngine.UI.Slider slider = GameObject.Find(nameValue[0])?.GetComponent<UnityEngine.UI.Slider>();
                    if (slider == null)
                    {
                        return "no active slider named " + nameValue[0];
                    }
                    if (!float.TryParse(nameValue[nameValue.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value))
                    {
                        return "unknown input: " + line;
                    }
                    slider.value = value;
                    Engine.Step(FrameTime);
                    return null;
                case "enter":
                    return Enter(argument);
                case "wait":
                    Run(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                    return null;
                case "show":
                    return Show();
                case "quit":
                    Application.QuitRequested = true;
                    return null;
                default:
                    return "unknown input: " + line;
            }
        }

        /// <summary>A tap on an object of the world: the mouse goes over it and its left button is pressed for a frame.</summary>
        private static void ClickInWorld(GameObject target)
        {
            if (PointAt(target))
            {
                Input.PressKey(KeyCode.Mouse0);
            }
        }

        /// <summary>The mouse goes to where the main camera shows an object of the world (one with a collider and no
        /// UI) and stays on it for the next mouse buttons (`key LeftControl+Mouse0`), wherever the camera moves.</summary>
        private static bool PointAt(GameObject target)
        {
            Camera camera = Camera.main;
            if (camera == null || target.GetComponentInChildren<Collider>() == null || target.GetComponentInParent<Canvas>() != null
                || target.GetComponent<UIBehaviour>() != null)
            {
                return false;
            }
            _pointed = target.GetComponentInChildren<Collider>();
            Input.mousePosition = camera.WorldToScreenPoint(_pointed.transform.position);
            return true;
        }

        /// <summary>`hold <name>`: a finger pressed on the active UI object of that name (a pedal, a steering button,
        /// the wheel) and kept there, or the key of that name held down; `release <name>` lifts it.</summary>
        private static string Hold(string name, bool down)
        {
            Finger finger = _fingers.FirstOrDefault(f => f.target.name == name);
            GameObject target = down ? GameObject.Find(name) : finger?.target;
            if (target != null && down)
            {
                finger = new Finger { target = target, position = target.transform.position };
                _fingers.Add(finger);
                Pointer.Down(target, finger.position);
            }
            else if (target != null)
            {
                _fingers.Remove(finger);
                Pointer.Up(target, finger.position);
                if (finger.dragged)
                {
                    Pointer.EndDrag(target, finger.position);
                }
            }
            else if (System.Enum.TryParse(name, true, out KeyCode key))
            {
                if (down)
                {
                    Input.HoldKey(key);
                }
                else
                {
                    Input.ReleaseKey(key);
                }
            }
            else
            {
                return (down ? "no active object named " : "no finger held on ") + name;
            }
            Engine.Step(FrameTime);
            return null;
        }

        /// <summary>The car (the object tagged Player) reaches the trigger of the named object.</summary>
        private static string Enter(string name)
        {
            GameObject target = GameObject.Find(name);
            GameObject car = GameObject.FindGameObjectWithTag("Player");
            if (target == null || car == null)
            {
                return target == null ? "no active object named " + name : "no car in the scene";
            }
            Collider carCollider = car.GetComponentInChildren<Collider>();
            Collider targetCollider = target.GetComponent<Collider>();
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
            {
                Engine.Send(behaviour, "OnTriggerEnter", carCollider);
            }
            foreach (MonoBehaviour behaviour in car.GetComponents<MonoBehaviour>())
            {
                Engine.Send(behaviour, "OnTriggerEnter", targetCollider);
            }
            Engine.Step(FrameTime);
            return null;
        }

        /// <summary>A drag across the screen by dx, dy pixels: a finger (which the device also reports as the mouse)
        /// pressed, moved over ten frames, released. While a finger is held on a UI object, that finger moves instead.</summary>
        private static string Drag(string argument)
        {
            string[] parts = argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2 || !float.TryParse(parts[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float dx)
                || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float dy))
            {
                return "unknown input: drag " + argument;
            }
            if (_fingers.Count > 0)
            {
                Finger finger = _fingers[_fingers.Count - 1];
                finger.dragged = true;
                for (int i = 0; i < 10; i++)
                {
                    finger.position += new Vector2(dx / 10f, dy / 10f);
                    Pointer.Drag(finger.target, finger.position);
                    Engine.Step(FrameTime);
                }
                return null;
            }
            Input.HoldKey(KeyCode.Mouse0);
            Input.SetTouch(Input.mousePosition, TouchPhase.Began);
            Engine.Step(FrameTime);
            for (int i = 0; i < 10; i++)
            {
                Input.mousePosition += new Vector3(dx / 10f, dy / 10f, 0f);
                Input.SetTouch(Input.mousePosition, TouchPhase.Moved);
                Engine.Step(FrameTime);
            }
            Input.ReleaseKey(KeyCode.Mouse0);
            Input.SetTouch(Input.mousePosition, TouchPhase.Ended);
            Engine.Step(FrameTime);
            return null;
        }

        /// <summary>The active hierarchy with each object's components and texts: how a person looks at the screen.</summary>
        public static string Show()
        {
            var text = new StringBuilder();
            foreach (GameObject root in Engine.Roots().Where(r => r.activeSelf && r.hideFlags == HideFlags.None))
            {
                Describe(root, 0, text);
            }
            return text.ToString().TrimEnd();
        }

        private static void Describe(GameObject go, int depth, StringBuilder text)
        {
            text.Append(new string(' ', depth * 2)).Append(go.name);
            var parts = new List<string>();
            foreach (Component component in go.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                string part = component.GetType().Name;
                switch (component)
                {
                    case Text label:
                        part += " \"" + label.text + "\"";
                        break;
                    case TMPro.TextMeshPro label:
                        part += " \"" + label.text + "\"";
                        break;
                    case SpriteRenderer sprite when sprite.sprite != null:
                        part += " " + sprite.sprite.name;
                        break;
                    case Image image when image.sprite != null:
                        part += " " + image.sprite.name;
                        break;
                    case Camera camera:
                        part += " at " + camera.transform.position;
                        break;
                    case Animation animation when animation.isPlaying:
                    case ParticleSystem particles when particles.isPlaying:
                    case AudioSource source when source.isPlaying:
                        part += " playing";
                        break;
                    case Slider slider:
                        part += " " + slider.value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case Toggle toggle:
                        part += toggle.isOn ? " on" : " off";
                        break;
                    case Selectable selectable when !selectable.interactable:
                        part += " (disabled)";
                        break;
                }
                if (component is Behaviour behaviour && !behaviour.enabled)
                {
                    part += " (off)";
                }
                parts.Add(part);
            }
            if (parts.Count > 0)
            {
                text.Append(" [").Append(string.Join(", ", parts)).Append(']');
            }
            text.AppendLine();
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Describe(child.gameObject, depth + 1, text);
                }
            }
        }

        /// <summary>Quits the way the application quits: OnApplicationQuit, then everything goes.</summary>
        public static void Quit()
        {
            Engine.Quit();
        }
    }
}
