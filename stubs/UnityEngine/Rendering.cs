// Stand-in for the Unity engine: Camera, renderers, meshes, materials and the Animator, with no rendering. The
// Animator plays one-shot clips that the example sets up as the game's animation assets would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Renderer : Component
    {
        private Material _material;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;

        public Mesh mesh
        {
            get { return _mesh ?? (_mesh = new Mesh()); }
            set { _mesh = value; }
        }
    }

    public enum MeshTopology
    {
        Triangles = 0,
        LineStrip = 4
    }

    public class Mesh
    {
        private int[] _indices = new int[0];
        private MeshTopology _topology = MeshTopology.Triangles;

        public int[] GetIndices(int submesh)
        {
            return (int[])_indices.Clone();
        }

        /// <summary>
        /// The submesh argument is ignored here and in both getters, so one index list and one
        /// topology stand for every submesh, whereas Unity keeps indices and topology per submesh.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            _indices = (int[])indices.Clone();
            _topology = topology;
        }

        public MeshTopology GetTopology(int submesh)
        {
            return _topology;
        }
    }

    public class Material
    {
        private readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

        public Color color { get; set; } = new Color(1f, 1f, 1f);

        public void SetTextureScale(string name, Vector2 value)
        {
            _scales[name] = value;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            _offsets[name] = value;
        }

        public Vector2 GetTextureScale(string name)
        {
            return _scales.TryGetValue(name, out Vector2 value) ? value : new Vector2 { x = 1f, y = 1f };
        }

        public Vector2 GetTextureOffset(string name)
        {
            return _offsets.TryGetValue(name, out Vector2 value) ? value : default(Vector2);
        }
    }

    public class Animator : Behaviour
    {
        private class Clip
        {
            public float length;
            public GameObject shown;
            public string endMethod;
        }

        private readonly Dictionary<string, Clip> _clips = new Dictionary<string, Clip>();
        private HashSet<string> _triggers = new HashSet<string>();
        private Clip _playing;
        private float _time;

        /// <summary>
        /// Stand-in only: the one-shot clip that a trigger plays, as the game's assets set it up. While it plays the
        /// child object shown (if any) is active; at its end the clip calls endMethod on the object's scripts.
        /// </summary>
        public void AddClip(string trigger, float length, GameObject shown, string endMethod)
        {
            _clips[trigger] = new Clip { length = length, shown = shown, endMethod = endMethod };
        }

        public void SetTrigger(string name)
        {
            // Triggers are only ever added and never consumed, so a name stays set until Copied
            // replaces the set; in Unity a trigger resets once a transition uses it.
            _triggers.Add(name);
            if (!_clips.TryGetValue(name, out Clip clip))
            {
                return;
            }
            _playing?.shown?.SetActive(false);
            _playing = clip;
            _time = 0f;
            clip.shown?.SetActive(true);
        }

        /// <summary>Whether the trigger has been set.</summary>
        public bool GetBool(string name)
        {
            return _triggers.Contains(name);
        }

        internal void Advance(float deltaTime)
        {
            if (_playing is null)
            {
                return;
            }
            _time += deltaTime;
            if (_time < _playing.length - 1e-4f)
            {
                return;
            }
            Clip clip = _playing;
            _playing = null;
            clip.shown?.SetActive(false);
            Engine.Send(gameObject, clip.endMethod);
        }

        internal override void Copied()
        {
            _triggers = new HashSet<string>();
            _playing = null;
        }
    }
}
