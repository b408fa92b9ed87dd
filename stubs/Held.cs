// Stand-in for the parts of Unity 4 whose values the game only sets or shows: renderers,
// materials, text, sound, particles and cameras. Nothing is drawn or heard; the values are held,
// and cameras decide which renderers are visible.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, unlike Unity, where Shader.Find returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            shader = source.shader;
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
        }

        /// <summary>
        /// The property name is ignored here and in SetTextureScale below, so every call sets the
        /// main texture; Unity sets the named property.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }

        public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        Material ownMaterial;
        internal bool visible;

        public Material material
        {
            get { if (ownMaterial == null) ownMaterial = sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); return ownMaterial; }
            set { ownMaterial = sharedMaterial = value; }
        }

        public bool isVisible { get { return visible; } }

        internal override Component CloneTo(GameObject target)
        {
            var r = (Renderer)base.CloneTo(target);
            r.ownMaterial = null;
            r.visible = false;
            return r;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool isPlaying;

        /// <summary>Every clip started on this source, in order (for the host and tests).</summary>
        public List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// isPlaying stays true here until Stop is called, unlike Unity, where it turns false once
        /// the clip has finished.
        /// </summary>
        public void Play() { isPlaying = true; played.Add(clip); }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }

        internal override Component CloneTo(GameObject target)
        {
            var a = (AudioSource)base.CloneTo(target);
            a.played = new List<AudioClip>();
            return a;
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float emissionRate = 10, startSpeed = 5;

        public void Clear() { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 6, aspect = 16f / 12f;

        internal static void CheckVisibility()
        {
            var cameras = new List<Camera>();
            foreach (GameObject g in Engine.objects)
                if (g.activeInHierarchy && g.camera != null && g.camera.enabled) cameras.Add(g.camera);
            foreach (GameObject g in Engine.objects.ToArray())
            {
                Renderer r = g.renderer;
                if (r == null || g.destroyed) continue;
                bool now = r.enabled && g.activeInHierarchy && cameras.Exists(c => c.Sees(r.transform));
                if (now == r.visible) continue;
                r.visible = now;
                Engine.SendAll(g, now ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }

        bool Sees(Transform t)
        {
            Vector3 c = transform.position, p = t.position, s = t.lossyScale;
            return Mathf.Abs(p.x - c.x) < orthographicSize * aspect + Mathf.Abs(s.x) / 2
                && Mathf.Abs(p.y - c.y) < orthographicSize + Mathf.Abs(s.y) / 2;
        }
    }
}
