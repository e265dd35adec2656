/*
 * Stand-in for the Unity engine's rendering: no renderer. Cameras, lights, renderers, materials,
 * textures, sprites, particle systems and animations are data the game sets and reads; art is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!_shaders.TryGetValue(name, out Shader shader))
            {
                _shaders[name] = shader = new Shader { name = name };
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            return name.GetHashCode();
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

        public Material(Material source)
        {
            shader = source.shader;
            _properties = new Dictionary<string, object>(source._properties);
            name = source.name;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }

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

        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        private T Get<T>(string property, T fallback)
        {
            return _properties.TryGetValue(property, out object value) && value is T t ? t : fallback;
        }

        public bool HasProperty(string property) { return true; }
        public void SetColor(string property, Color value) { _properties[property] = value; }
        public Color GetColor(string property) { return Get(property, Color.white); }
        public void SetFloat(string property, float value) { _properties[property] = value; }
        public float GetFloat(string property) { return Get(property, 0f); }
        public void SetInt(string property, int value) { _properties[property] = value; }
        public int GetInt(string property) { return Get(property, 0); }
        public void SetTexture(string property, Texture value) { _properties[property] = value; }
        public Texture GetTexture(string property) { return Get<Texture>(property, null); }
        public void SetVector(string property, Vector4 value) { _properties[property] = value; }
        public Vector4 GetVector(string property) { return Get(property, Vector4.zero); }
        public void SetTextureOffset(string property, Vector2 value) { _properties[property + "_ST"] = value; }
        public void EnableKeyword(string keyword) { _properties["#" + keyword] = true; }
        public void DisableKeyword(string keyword) { _properties.Remove("#" + keyword); }
        public bool IsKeywordEnabled(string keyword) { return _properties.ContainsKey("#" + keyword); }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            _pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        public static Texture2D whiteTexture
        {
            get
            {
                var texture = new Texture2D(4, 4);
                texture.SetPixels(Enumerable.Repeat(Color.white, 16).ToArray());
                return texture;
            }
        }

        public Color GetPixel(int x, int y) { return _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color; }
        public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
        public void SetPixels(Color[] colors) { _pixels = (Color[])colors.Clone(); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public bool Resize(int newWidth, int newHeight)
        {
            width = newWidth;
            height = newHeight;
            _pixels = new Color[newWidth * newHeight];
            return true;
        }

        /// <summary>A real PNG of the texture's pixels.</summary>
        public byte[] EncodeToPNG()
        {
            return Png.Encode(width, height, _pixels);
        }

        public byte[] EncodeToJPG()
        {
            return EncodeToPNG();
        }

        public bool LoadImage(byte[] data)
        {
            return data != null && data.Length > 0;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height)
        {
            return new RenderTexture(width, height, 0);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return new RenderTexture(width, height, depthBuffer);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }

        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class Renderer : Component
    {
        private Material _material;
        private Material[] _materials;

        public bool enabled { get; set; } = true;
        public bool isVisible { get; set; } = true;
        public bool receiveShadows { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
        public Bounds bounds { get; set; }
        public int sortingOrder { get; set; }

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
            get { return _materials ?? (_materials = new[] { material }); }
            set { _materials = value; }
        }

        public Material[] sharedMaterials
        {
            get { return materials; }
            set { materials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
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
        public Vector3 GetPosition(int index) { return _positions[index]; }
        public void SetPositions(Vector3[] positions) { _positions = (Vector3[])positions.Clone(); }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; }
        public bool emitting { get; set; } = true;
        public void Clear() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
        public Mesh sharedMesh { get; set; }
    }

    public enum LightType
    {
        Spot,
        Directional,
        Point
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public LightType type { get; set; }
        public LightShadows shadows { get; set; }
        public float shadowStrength { get; set; } = 1f;
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public float orthographicSize { get; set; }
        public float farClipPlane { get; set; }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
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

        public static Camera current { get; private set; }

        public static void SetupCurrent(Camera cur)
        {
            current = cur;
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get; set; } = 16f / 9f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public bool allowHDR { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public void Render()
        {
        }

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

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
        }
    }

    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = Color.gray;
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static Material skybox { get; set; }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray ray) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public class ParticleSystem : Component
    {
        private bool _playing;

        public bool isPlaying
        {
            get { return _playing; }
        }

        public bool isStopped
        {
            get { return !_playing; }
        }

        public bool isEmitting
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
        public void Play(bool withChildren) { _playing = true; }
        public void Stop() { _playing = false; }
        public void Stop(bool withChildren) { _playing = false; }
        public void Pause() { _playing = false; }
        public void Clear() { particleCount = 0; }
        public void Emit(int count) { particleCount += count; }
        public void Simulate(float t) { }

        public class MainModule
        {
            public float duration { get; set; } = 1f;
            public bool loop { get; set; }
            public MinMaxCurve startLifetime { get; set; }
            public MinMaxCurve startSpeed { get; set; }
            public MinMaxCurve startSize { get; set; }
            public MinMaxGradient startColor { get; set; }
            public float simulationSpeed { get; set; } = 1f;
            public float startLifetimeMultiplier { get; set; } = 1f;
            public int maxParticles { get; set; } = 1000;
        }

        public class EmissionModule
        {
            public bool enabled { get; set; } = true;
            public MinMaxCurve rateOverTime { get; set; }
            public MinMaxCurve rateOverDistance { get; set; }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
                constantMin = constant;
                constantMax = constant;
            }

            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }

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
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public AnimationClip clip { get; set; }
    }

    /// <summary>Legacy animation: plays named clips; a clip ends after its length in game time.</summary>
    public class Animation : Behaviour, System.Collections.IEnumerable
    {
        private readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
        private string _playing;
        private float _startedAt;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string clipName]
        {
            get
            {
                if (!_states.TryGetValue(clipName, out AnimationState state))
                {
                    _states[clipName] = state = new AnimationState { name = clipName, clip = new AnimationClip { name = clipName } };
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
            return state.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || Time.time - _startedAt < state.length / Mathf.Max(0.0001f, Mathf.Abs(state.speed));
        }

        public bool Play()
        {
            return Play(clip != null ? clip.name : "default");
        }

        public bool Play(string animation)
        {
            _playing = animation;
            _startedAt = Time.time;
            return true;
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public bool Play(string animation, PlayMode mode)
        {
            return Play(animation);
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public AnimationState PlayQueued(string animation)
        {
            return PlayQueued(animation, QueueMode.CompleteOthers);
        }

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

        public void Rewind()
        {
            _startedAt = Time.time;
        }

        public void Rewind(string name)
        {
            Rewind();
        }

        public void Sample()
        {
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            this[newName].clip = clip;
        }

        public AnimationClip GetClip(string name)
        {
            return this[name].clip;
        }

        public int GetClipCount()
        {
            return _states.Count;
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

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; set; }
        public float length { get; set; }
        public bool IsName(string name) { return false; }
    }

    /// <summary>Animator: its parameters are data; triggers and states are recorded.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public string lastPlayed { get; private set; }

        public void SetTrigger(string name) { _parameters[name] = true; lastPlayed = name; }
        public void ResetTrigger(string name) { _parameters.Remove(name); }
        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public bool GetBool(string name) { return _parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { _parameters[name] = value; }
        public float GetFloat(string name) { return _parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { _parameters[name] = value; }
        public int GetInteger(string name) { return _parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void Play(string stateName) { lastPlayed = stateName; }
        public void Play(string stateName, int layer) { lastPlayed = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { lastPlayed = stateName; }
        public void Rebind() { }
        public void StopPlayback() { lastPlayed = null; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }
}

namespace UnityEngine
{
    /// <summary>The immediate-mode GUI: nothing is drawn.</summary>
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
