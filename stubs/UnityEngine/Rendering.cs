// Stand-in for Unity's engine (not Unity's code): rendering parts. Nothing is drawn; each class
// holds the values set on it. Texture2D keeps a real pixel array (the game decodes images into it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool instanced;
        public bool enabled = true;

        // As in the engine, reading material/materials gives this renderer its own copies.
        public Material material
        {
            get { MakeOwn(); return mats.Length > 0 ? mats[0] : null; }
            set { SetFirst(value); instanced = true; }
        }

        public Material[] materials
        {
            get { MakeOwn(); return (Material[])mats.Clone(); }
            set { mats = (Material[])(value ?? new Material[0]).Clone(); instanced = true; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = (Material[])(value ?? new Material[0]).Clone(); }
        }

        void SetFirst(Material m)
        {
            if (mats.Length == 0) mats = new Material[1];
            else mats = (Material[])mats.Clone();
            mats[0] = m;
        }

        void MakeOwn()
        {
            if (instanced) return;
            instanced = true;
            mats = mats.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
        }
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            color = source.color;
            name = source.name;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        readonly int w, h;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = width; h = height;
            pixels = new Color[width * height];
            name = "";
        }

        // Row 0 is the bottom row, as in the engine.
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        /// <summary>
        /// Any length other than width*height throws here, while Unity also accepts a longer array
        /// and throws only when it is too short.
        /// </summary>
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            pixels = (Color[])colors.Clone();
        }

        /// <summary>
        /// Does nothing, since nothing is drawn, while Unity's Apply uploads the changed pixels to
        /// the GPU.
        /// </summary>
        public void Apply() { }

    }

    public class Mesh : Object
    {
        /// <summary>
        /// These are plain fields, so changing an element of mesh.vertices changes the mesh at
        /// once. In Unity these getters return copies, and changes take effect only when the array
        /// is assigned back.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];

        public Mesh() { name = ""; }

        // Flat normals per vertex: the sum of the faces that share it, normalized.
        public void RecalculateNormals()
        {
            var n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
                Vector3 u = b - a, v = c - a;
                var f = new Vector3(u.y * v.z - u.z * v.y, u.z * v.x - u.x * v.z, u.x * v.y - u.y * v.x);
                n[triangles[i]] = n[triangles[i]] + f;
                n[triangles[i + 1]] = n[triangles[i + 1]] + f;
                n[triangles[i + 2]] = n[triangles[i + 2]] + f;
            }
            for (int i = 0; i < n.Length; i++)
            {
                float m = (float)Math.Sqrt(n[i].x * n[i].x + n[i].y * n[i].y + n[i].z * n[i].z);
                if (m > 0f) n[i] = new Vector3(n[i].x / m, n[i].y / m, n[i].z / m);
            }
            normals = n;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f;
        public int cullingMask = -1;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f;
        public static float fogStartDistance;
        public static float fogEndDistance = 300f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Nothing is simulated, so only Play and Stop change isPlaying, while in Unity a
        /// non-looping system stops playing by itself once it ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren) { isPlaying = true; if (withChildren) ForChildren(p => p.isPlaying = true); }
        public void Stop() { isPlaying = false; ForChildren(p => p.isPlaying = false); }

        void ForChildren(Action<ParticleSystem> act)
        {
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true)) if (p != this) act(p);
        }
    }
}
