// Stand-in for the Unity engine (not Unity's code): rendering, animation, audio and camera parts.
// Nothing is drawn or heard: each part keeps the state the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Shader : Object
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, where it depends on the graphics hardware.
        /// </summary>
        public bool isSupported => true;
        /// <summary>
        /// A name that matches no shader still gives a new Shader here, unlike Unity, which returns
        /// null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? "Material"; }
        private Material() : this((Shader)null) { }
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
        public void CopyPropertiesFromMaterial(Material m)
        {
            color = m.color;
            mainTexture = m.mainTexture;
            foreach (var o in m.offsets) offsets[o.Key] = o.Value;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] normals = new Vector3[0];
        private List<int[]> triangles = new List<int[]> { new int[0] };
        public int subMeshCount => triangles.Count;
        public int[] GetTriangles(int submesh) => (int[])triangles[submesh].Clone();
        public void SetTriangles(int[] tris, int submesh)
        {
            while (triangles.Count <= submesh) triangles.Add(new int[0]);
            triangles[submesh] = (int[])tris.Clone();
        }
    }

    public class MeshFilter : Component { public Mesh mesh = new Mesh(); }

    public class Renderer : Component
    {
        private Material _material;
        public bool enabled = true;
        /// <summary>
        /// The first read makes a blank material with no shader, unlike Unity, which gives a copy
        /// of the renderer's shared material.
        /// </summary>
        public Material material { get => _material ?? (_material = new Material((Shader)null)); set => _material = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public int sortingOrder;
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        [System.Obsolete] public bool enableEmission { get; set; } = true;
    }

    public class TextMesh : Component { public string text = ""; }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Keeps the states, triggers and parameters set on it; there is no state machine.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, string> states = new Dictionary<int, string>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private readonly Dictionary<int, float> weights = new Dictionary<int, float>();

        /// <summary>The layer-0 state that Play set last, for the host to show.</summary>
        public string stateName => states.TryGetValue(0, out var s) ? s : null;
        public void Play(string stateName) => Play(stateName, 0);
        public void Play(string stateName, int layer) { states[layer < 0 ? 0 : layer] = stateName; }
        /// <summary>
        /// The normalized time is ignored, unlike Unity, which starts the state at that point.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName, layer);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { state = states.TryGetValue(layer, out var s) ? s : null };
        /// <summary>
        /// Nothing consumes a trigger here, so it stays set, unlike Unity, where a transition that
        /// uses it resets it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public bool IsTriggerSet(string name) => triggers.Contains(name);
        public void SetFloat(string name, float v) => floats[name] = v;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInteger(string name, int v) => ints[name] = v;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
        public void SetLayerWeight(int layer, float w) => weights[layer] = Mathf.Clamp01(w);
        public float GetLayerWeight(int layer) => weights.TryGetValue(layer, out var w) ? w : layer == 0 ? 1f : 0f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;
        public bool isPlaying { get; private set; }
        /// <summary>The last clip played once over the current one.</summary>
        public AudioClip lastOneShot { get; private set; }
        /// <summary>Each sound started by Play or PlayOneShot, in order, until the host takes them.</summary>
        public static readonly List<(AudioSource source, AudioClip clip)> started = new List<(AudioSource, AudioClip)>();
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false once a non-looping
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = true; started.Add((this, clip)); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; started.Add((this, c)); }
        /// <summary>
        /// The volume scale is ignored in this stub.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
    }

    /// <summary>An orthographic camera looking along +z, without rotation.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main =>
            Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        private float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Always returns true, unlike Unity, which returns false for a name that is not an exposed
        /// parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
