/*
 * Stand-in for the Unity engine's rendering: no renderer. Cameras, lights, renderers, materials,
 * textures, sprites, particle systems and animations are data the game sets and reads; art is blank.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name gives a shader, made and cached on first use, so the result is never null;
        /// Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!_shaders.TryGetValue(name, out Shader shader))
            {
                _shaders[name] = shader = new Shader { name = name };
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Material()
        {
            shader = Shader.Find("Standard");
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        private T Get<T>(string property, T fallback)
        {
            return _properties.TryGetValue(property, out object value) && value is T t ? t : fallback;
        }

        public void SetColor(string property, Color value) { _properties[property] = value; }
        public Color GetColor(string property) { return Get(property, Color.white); }
        public void SetFloat(string property, float value) { _properties[property] = value; }
        public float GetFloat(string property) { return Get(property, 0f); }
        public void SetTexture(string property, Texture value) { _properties[property] = value; }
        public Texture GetTexture(string property) { return Get<Texture>(property, null); }
        public void SetTextureOffset(string property, Vector2 value) { _properties[property + "_ST"] = value; }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private readonly int _width;
        private readonly int _height;
        private readonly byte[] _pixels;

        public Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        /// <summary>
        /// The format and mipChain arguments are ignored: every texture keeps 4 bytes per pixel in
        /// RGBA order, whereas Unity stores the requested format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            _width = width;
            _height = height;
            _pixels = new byte[width * height * 4];
        }

        public int width { get { return _width; } }
        public int height { get { return _height; } }

        public void SetPixel(int x, int y, Color color)
        {
            int i = (y * _width + x) * 4;
            _pixels[i] = (byte)Mathf.Round(Mathf.Clamp01(color.r) * 255f);
            _pixels[i + 1] = (byte)Mathf.Round(Mathf.Clamp01(color.g) * 255f);
            _pixels[i + 2] = (byte)Mathf.Round(Mathf.Clamp01(color.b) * 255f);
            _pixels[i + 3] = (byte)Mathf.Round(Mathf.Clamp01(color.a) * 255f);
        }

        /// <summary>
        /// Empty here, unlike Unity, where Apply uploads pending pixel changes; SetPixel already
        /// writes the stored bytes, so EncodeToPNG sees them without it.
        /// </summary>
        public void Apply() { }

        /// <summary>No renderer: the screen has no image to read, the texture keeps its pixels.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>The texture as a PNG file: 8-bit RGBA, the bottom row (y = 0) last.</summary>
        public byte[] EncodeToPNG()
        {
            var data = new System.IO.MemoryStream();
            using (var zlib = new System.IO.Compression.ZLibStream(data, System.IO.Compression.CompressionLevel.Fastest, true))
            {
                for (int y = _height - 1; y >= 0; y--)
                {
                    zlib.WriteByte(0);
                    zlib.Write(_pixels, y * _width * 4, _width * 4);
                }
            }
            byte[] header = { 0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0 };
            BigEndian(header, 0, (uint)_width);
            BigEndian(header, 4, (uint)_height);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(System.IO.Stream png, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            BigEndian(chunk, 0, (uint)data.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            Array.Copy(data, 0, chunk, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < chunk.Length - 4; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            BigEndian(chunk, chunk.Length - 4, ~crc);
            png.Write(chunk, 0, chunk.Length);
        }

        private static void BigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }

    public class RenderTexture : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }

        /// <summary>
        /// The rect and pivot are ignored: the sprite only holds the texture, whereas Unity's
        /// sprite shows the given rect around the given pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
    }

    public class Renderer : Component
    {
        private Material _material;
        private Material[] _materials;

        public bool enabled { get; set; } = true;
        public bool isVisible { get; set; } = true;

        /// <summary>
        /// Shares one object with material, unlike Unity, where reading material gives the renderer
        /// its own copy of the shared material.
        /// </summary>
        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }

        public Material material
        {
            get { return _material ?? (_material = new Material { name = name }); }
            set { _material = value; }
        }

        public Material[] materials
        {
            // Built from material on first read and then kept, so setting material later leaves
            // materials[0] unchanged; in Unity both name the same material.
            get { return _materials ?? (_materials = new[] { material }); }
            set { _materials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public int positionCount
        {
            get { return _positions.Length; }
            set { Array.Resize(ref _positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();

        public Mesh sharedMesh
        {
            get { return mesh; }
        }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class Projector : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public static void SetupCurrent(Camera cur)
        {
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get; set; } = 16f / 9f;

        /// <summary>
        /// No projection: fieldOfView, orthographic and the clip planes are ignored, and
        /// camera-local x and y count 100 pixels per unit from the screen centre; local (1, 0, 5)
        /// on a 1280×720 screen gives (740, 360, 5).
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(Screen.width / 2f + local.x * 100f, Screen.height / 2f + local.y * 100f, local.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) / 100f, (position.y - Screen.height / 2f) / 100f, position.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        /// <summary>
        /// Every ray points along the camera's forward axis, so rays stay parallel, unlike Unity's
        /// perspective camera, whose rays spread out from the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = Color.gray;
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing, whereas Unity's Blit draws source into dest.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public class ParticleSystem : Component
    {
        private bool _playing;

        public bool isPlaying
        {
            get { return _playing; }
        }

        public int particleCount { get; set; }

        public bool enableEmission
        {
            get { return emission.enabled; }
            set { emission.enabled = value; }
        }
        public MainModule main { get; } = new MainModule();
        public EmissionModule emission { get; } = new EmissionModule();

        public void Play() { _playing = true; }
        public void Stop() { _playing = false; }
        public void Clear() { particleCount = 0; }
        public void Emit(int count) { particleCount += count; }

        public class MainModule
        {
            public MinMaxGradient startColor { get; set; }
            public float startLifetimeMultiplier { get; set; } = 1f;
        }

        public class EmissionModule
        {
            public bool enabled { get; set; } = true;
            public MinMaxCurve rateOverTime { get; set; }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public Color color { get; set; }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;

        /// <summary>The clip's animation events: each calls its function on the animated object's scripts at its time.</summary>
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1f;
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
    }

    /// <summary>
    /// Legacy animation: plays named clips; a clip ends after its length in game time (ClampForever holds its
    /// last frame and plays on); the events of its clip call their functions as the time passes them.
    /// </summary>
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
        private string _playing;
        private float _startedAt;
        private float _eventsDoneUpTo;

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string clipName]
        {
            get
            {
                if (!_states.TryGetValue(clipName, out AnimationState state))
                {
                    _states[clipName] = state = new AnimationState();
                    if (clip != null && clip.name == clipName)
                    {
                        state.length = clip.length;
                    }
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return _playing != null && IsPlaying(_playing); }
        }

        public bool IsPlaying(string clipName)
        {
            if (_playing != clipName)
            {
                return false;
            }
            AnimationState state = this[clipName];
            return state.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || wrapMode == WrapMode.ClampForever || Time.time - _startedAt < state.length / Mathf.Max(0.0001f, Mathf.Abs(state.speed));
        }

        public bool Play()
        {
            return Play(clip != null ? clip.name : "default");
        }

        /// <summary>
        /// Always true, even for a name with no clip, whereas Unity returns false when it cannot
        /// play the animation.
        /// </summary>
        public bool Play(string animation)
        {
            _playing = animation;
            _startedAt = Time.time;
            _eventsDoneUpTo = -1f;
            return true;
        }

        private void Update()
        {
            if (_playing == null || clip == null || clip.name != _playing)
            {
                return;
            }
            float time = (Time.time - _startedAt) * Mathf.Abs(this[_playing].speed);
            foreach (AnimationEvent animationEvent in clip.events)
            {
                if (animationEvent.time > _eventsDoneUpTo && animationEvent.time <= time)
                {
                    foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                    {
                        Engine.Send(behaviour, animationEvent.functionName, null);
                    }
                }
            }
            _eventsDoneUpTo = time;
        }

        /// <summary>
        /// Starts at once whatever queue says, whereas Unity with CompleteOthers waits for the
        /// other animations to finish.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            Play(animation);
            return this[animation];
        }

        public void Stop()
        {
            _playing = null;
        }

        public void Stop(string name)
        {
            if (_playing == name)
            {
                _playing = null;
            }
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _states.Values.GetEnumerator();
        }
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate,
        CullUpdateTransforms,
        CullCompletely
    }

    /// <summary>Animator: nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public AnimatorCullingMode cullingMode { get; set; }

        public void Play(string stateName) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public void StopPlayback() { }
    }

    /// <summary>The immediate-mode GUI: nothing is drawn.</summary>
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
