// Stand-in for the Unity engine: rendering data with no drawing (cameras with real projection
// maths, meshes, renderers, materials, textures, sprites), audio that records what plays, and
// Resources.Load over the game's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        [SerializeField] private Rect m_rect = new Rect(0, 0, 1, 1);

        public Rect rect { get { return m_rect; } set { m_rect = value; } }

        public Rect pixelRect
        {
            get { return new Rect(m_rect.x * Screen.width, m_rect.y * Screen.height, m_rect.width * Screen.width, m_rect.height * Screen.height); }
            set { m_rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float aspect
        {
            get
            {
                if (targetTexture != null) return targetTexture.width * 1f / targetTexture.height;
                return Screen.width * m_rect.width / (Screen.height * m_rect.height);
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Component c in Engine.AllComponents)
                    if (c is Camera cam && !cam.m_destroyed && cam.isActiveAndEnabled && !cam.gameObject.isAsset) list.Add(cam);
                return list.ToArray();
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((position.x - 0.5f) * 2 * halfWidth, (position.y - 0.5f) * 2 * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Texture : Object
    {
        [SerializeField] protected int m_width = 256, m_height = 256;
        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    public sealed class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; }
    }

    public sealed class Sprite : Object
    {
        [SerializeField] private Rect m_rect;
        public Rect rect { get { return m_rect; } }
        /// <summary>Stand-in-only: a blank placeholder sprite of the given size.</summary>
        public Sprite(string name, float width = 100, float height = 100) { this.name = name; m_rect = new Rect(0, 0, width, height); }
    }

    public sealed class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        /// <summary>Stand-in-only: a blank placeholder material.</summary>
        public Material() { }
        public Material(Material source) { mainTexture = source.mainTexture; color = source.color; name = source.name; }
    }

    public sealed class Mesh : Object
    {
        [SerializeField] private Vector3[] m_vertices = new Vector3[0];
        [SerializeField] private int[] m_triangles = new int[0];
        [SerializeField] private Vector2[] m_uv = new Vector2[0];
        [SerializeField] private Color[] m_colors = new Color[0];

        public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
        public Color[] colors { get { return (Color[])m_colors.Clone(); } set { m_colors = (Color[])value.Clone(); } }

        public void Clear()
        {
            m_vertices = new Vector3[0]; m_triangles = new int[0]; m_uv = new Vector2[0]; m_colors = new Color[0];
        }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField] private Mesh m_mesh;
        private bool m_instanced;

        public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; m_instanced = false; } }

        /// <summary>As in Unity, the first read gives this filter its own copy of the shared mesh.</summary>
        public Mesh mesh
        {
            get
            {
                if (!m_instanced)
                {
                    m_mesh = m_mesh != null ? Object.Instantiate(m_mesh) : new Mesh();
                    m_instanced = true;
                }
                return m_mesh;
            }
            set { m_mesh = value; m_instanced = true; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material m_material;
        [SerializeField] private bool m_enabled = true;
        private bool m_instanced;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public Material sharedMaterial { get { return m_material; } set { m_material = value; m_instanced = false; } }

        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!m_instanced && m_material != null)
                {
                    m_material = new Material(m_material);
                    m_instanced = true;
                }
                return m_material;
            }
            set { m_material = value; m_instanced = true; }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] private List<Vector3> m_positions = new List<Vector3>();

        public int positionCount
        {
            get { return m_positions.Count; }
            set
            {
                while (m_positions.Count < value) m_positions.Add(Vector3.zero);
                if (m_positions.Count > value) m_positions.RemoveRange(value, m_positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) { m_positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_positions[index]; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class ScreenCapture
    {
        /// <summary>The screenshot file names asked for, in order.</summary>
        public static readonly List<string> requests = new List<string>();

        /// <summary>
        /// Only the name is recorded and no file is written, whereas Unity saves a PNG of the
        /// screen.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) { requests.Add(filename); }
    }

    public static class Resources
    {
        /// <summary>Finds a file of that name in the Resources folder beside the build and gives a blank asset of the type.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == file)
                {
                    // Each call builds a new object, so two loads of one path are never ==, and
                    // the type is never checked against the file, while Unity gives back the same
                    // loaded asset and null for a type mismatch.
                    Object asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                    asset.name = file;
                    return asset;
                }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>Stand-in-only: a clip with no samples.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in-only: every clip this source started, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            // isPlaying stays true until Stop is called, whereas Unity clears it when a
            // non-looping clip ends.
            isPlaying = clip != null;
            if (clip != null) played.Add(clip);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1)
        {
            if (oneShot != null) played.Add(oneShot);
        }

        public void Stop() { isPlaying = false; }
    }
}
