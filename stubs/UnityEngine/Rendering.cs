// Stand-in for the Unity engine (not Unity's code): renderers, materials, animators and audio keep the
// state that the game's logic reads back; nothing is drawn, animated or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public class AudioClip : Object
    {
        public AudioClip(float length = 1f) { this.length = length; }
        public float length { get; private set; }
    }

    public class Renderer : Component
    {
        Material instance;
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity reports whether any camera renders this renderer; this stub only checks that it is
        /// enabled and its object is active.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        internal override void AfterClone() { base.AfterClone(); instance = instance == null ? null : new Material { color = instance.color, mainTexture = instance.mainTexture }; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        /// <summary>
        /// Unlike Unity, where mesh hands out a copy of sharedMesh, both properties here get and
        /// set the same mesh.
        /// </summary>
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<int, float> weights = new Dictionary<int, float>();
        Dictionary<int, string> states = new Dictionary<int, string>();

        internal override void AfterClone()
        {
            base.AfterClone();
            integers = new Dictionary<string, int>(integers); bools = new Dictionary<string, bool>(bools);
            weights = new Dictionary<int, float>(weights); states = new Dictionary<int, string>(states);
        }

        public float speed { get; set; } = 1f;
        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { int v; integers.TryGetValue(name, out v); return v; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
        public void SetLayerWeight(int layer, float weight) { weights[layer] = weight; }
        public float GetLayerWeight(int layer) { float w; return weights.TryGetValue(layer, out w) ? w : layer == 0 ? 1 : 0; }
        /// <summary>
        /// normalizedTime is ignored, and a negative layer is stored as layer 0.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { states[layer < 0 ? 0 : layer] = stateName; }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0); }
        /// <summary>Host: the state last played on a layer, null if none.</summary>
        public string PlayedState(int layer) { string s; states.TryGetValue(layer, out s); return s; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>Host: how many one-shot sounds were played.</summary>
        public int OneShots { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// The clip argument is ignored: only the counter changes.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { OneShots++; }
    }
}
