// Stand-in for the Unity engine: sound, animation and rendering components. Nothing is heard or
// drawn: they keep the values set, and clips and animation states advance with scaled time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        readonly float m_Length;

        internal AudioClip(float length) => m_Length = length;
        public float length => m_Length;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Loop;
        [SerializeField] float m_Volume = 1f;
        bool m_Playing;
        bool m_Paused;
        float m_Time;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float time { get => m_Time; set => m_Time = value; }
        public bool isPlaying => m_Playing && !m_Paused;

        // Resumes a paused clip; otherwise plays the clip from its start.
        public void Play()
        {
            if (m_Clip == null) return;
            if (!m_Playing || !m_Paused)
            {
                m_Time = 0f;
            }
            m_Playing = true;
            m_Paused = false;
        }

        public void Pause()
        {
            if (m_Playing)
            {
                m_Paused = true;
            }
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
        }

        internal override void EngineDisable() => Stop();

        internal static void AdvanceAll(float dt)
        {
            foreach (AudioSource s in Lifecycle.AudioSources)
            {
                if (s.IsActiveAndEnabled && s.isPlaying && s.m_Clip != null)
                {
                    s.m_Time += dt;
                    float length = s.m_Clip.length;
                    if (s.m_Time >= length)
                    {
                        if (s.m_Loop && length > 0f)
                        {
                            s.m_Time %= length;
                        }
                        else
                        {
                            s.Stop();
                        }
                    }
                }
            }
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        // Settable here: the host gives its stand-in clips their length.
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal AnimationClip m_Clip;

        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length => m_Clip != null ? m_Clip.length : 0f;
        public WrapMode wrapMode { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] AnimationClip m_Clip;
        [SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
        [SerializeField] List<string> m_ClipNames = new List<string>();
        [SerializeField] bool m_PlayAutomatically = true;
        [SerializeField] WrapMode m_WrapMode;
        List<AnimationState> m_States;
        bool m_AutoPlayed;

        public AnimationClip clip { get => m_Clip; set => m_Clip = value; }
        public bool playAutomatically { get => m_PlayAutomatically; set => m_PlayAutomatically = value; }
        public WrapMode wrapMode { get => m_WrapMode; set => m_WrapMode = value; }

        List<AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new List<AnimationState>();
                    for (int i = 0; i < m_Clips.Count; i++)
                    {
                        AddState(m_Clips[i], m_ClipNames[i]);
                    }
                }
                if (m_Clip != null && Find(m_Clip.name) == null)
                {
                    AddState(m_Clip, m_Clip.name);
                }
                return m_States;
            }
        }

        void AddState(AnimationClip clip, string name)
        {
            m_States.RemoveAll(s => s.name == name);
            WrapMode mode = clip != null ? clip.wrapMode : WrapMode.Default;
            m_States.Add(new AnimationState { m_Clip = clip, name = name, wrapMode = mode });
        }

        AnimationState Find(string name)
        {
            foreach (AnimationState s in m_States)
            {
                if (s.name == name) return s;
            }
            return null;
        }

        public AnimationState this[string name]
        {
            get
            {
                List<AnimationState> unused = States;
                return Find(name);
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips.Add(clip);
            m_ClipNames.Add(newName);
            if (m_States != null)
            {
                AddState(clip, newName);
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States)
                {
                    if (s.enabled) return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public bool Play() => m_Clip != null && Play(m_Clip.name);

        // One clip at a time: the others stop and rewind; the named one plays on from its time,
        // which a stop or a natural end has put back to 0.
        public bool Play(string animation)
        {
            AnimationState target = this[animation];
            if (target == null) return false;
            foreach (AnimationState s in m_States)
            {
                if (s != target)
                {
                    s.enabled = false;
                    s.time = 0f;
                    s.weight = 0f;
                }
            }
            target.enabled = true;
            target.weight = 1f;
            return true;
        }

        /// <summary>
        /// The fade length is ignored and the switch is instant through Play, whereas Unity blends
        /// the old and new states' weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);

        public void Stop()
        {
            foreach (AnimationState s in States)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public IEnumerator GetEnumerator() => States.ToArray().GetEnumerator();

        internal override void EngineEnable()
        {
            if (!m_AutoPlayed && m_PlayAutomatically && m_Clip != null)
            {
                m_AutoPlayed = true;
                Play(m_Clip.name);
            }
        }

        internal static void AdvanceAll(float dt)
        {
            foreach (Animation a in Lifecycle.Animations)
            {
                if (!a.IsActiveAndEnabled || a.m_States == null) continue;
                foreach (AnimationState s in a.m_States)
                {
                    if (!s.enabled) continue;
                    s.time += dt * s.speed;
                    WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : a.m_WrapMode;
                    bool holds = mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
                    if (!holds && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f))
                    {
                        s.enabled = false;
                        s.time = 0f;
                    }
                }
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        [SerializeField] bool m_ReceiveShadows = true;
        bool m_Instanced;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool receiveShadows { get => m_ReceiveShadows; set => m_ReceiveShadows = value; }

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        // The renderer's own copies of its materials (made on first use).
        public Material material
        {
            get
            {
                Material[] all = materials;
                return all.Length > 0 ? all[0] : null;
            }
            set
            {
                sharedMaterial = value;
                m_Instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Instanced = true;
                    for (int i = 0; i < m_Materials.Length; i++)
                    {
                        if (m_Materials[i] != null)
                        {
                            m_Materials[i] = new Material(m_Materials[i]);
                        }
                    }
                }
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
                m_Instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            name = source.name;
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
            m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
        }

        internal override Object CloneShallow() => new Material(this);
        public Shader shader { get; set; }
        public Color color { get; set; }
        public Texture mainTexture { get; set; }
        public void SetTextureOffset(string propertyName, Vector2 offset) => m_Offsets[propertyName] = offset;
        public void SetTextureScale(string propertyName, Vector2 scale) => m_Scales[propertyName] = scale;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        Shader()
        {
        }

        /// <summary>
        /// Any name gives a shader here, made on its first request and shared after that, whereas
        /// Unity returns null for a shader name it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!s_Shaders.TryGetValue(name, out Shader s))
            {
                s = new Shader();
                s.name = name;
                s.m_IsAsset = true;
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    public class Texture : Object
    {
        public virtual int width => 0;
        public virtual int height => 0;
    }

    public class Texture2D : Texture
    {
        readonly int m_Width;
        readonly int m_Height;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public override int width => m_Width;
        public override int height => m_Height;

        /// <summary>
        /// Both bodies are empty, so no pixel is stored, whereas in Unity SetPixel writes into the
        /// texture's pixel data and Apply uploads the changes.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
    }

    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_Far = 1000f;
        [SerializeField] float m_Depth;

        public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
        public float farClipPlane { get => m_Far; set => m_Far = value; }
        public float depth { get => m_Depth; set => m_Depth = value; }

        // The first enabled camera of an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Lifecycle.Objects)
                {
                    if (!go.m_Destroyed && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.IsActiveAndEnabled) return c;
                    }
                }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        [SerializeField] float m_Intensity = 1f;
        [SerializeField] Color m_Color = Color.white;

        public float intensity { get => m_Intensity; set => m_Intensity = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }
}
