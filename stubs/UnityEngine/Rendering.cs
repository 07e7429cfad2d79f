// Stand-in for Unity's cameras, renderers, meshes and particles: state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> s_all = new List<Camera>();

        public Camera() { s_all.Add(this); }

        public static Camera main
        {
            get
            {
                foreach (Camera c in s_all)
                    if (c != null && c.isActiveAndEnabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        public static Camera current { get; set; }

        public static Camera[] allCameras { get { return s_all.FindAll(c => c != null && c.isActiveAndEnabled).ToArray(); } }

        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public RenderTexture targetTexture { get; set; }
        public Matrix4x4 worldToCameraMatrix { get { return transform.worldToLocalMatrix; } }

        // An orthographic projection centred on the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float h = orthographicSize, w = h * aspect;
            return new Vector3((p.x / w + 1f) * 0.5f * pixelWidth, (p.y / h + 1f) * 0.5f * pixelHeight, p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographicSize, w = h * aspect;
            return transform.TransformPoint(new Vector3((position.x / pixelWidth * 2f - 1f) * w, (position.y / pixelHeight * 2f - 1f) * h, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), transform.forward); }
        public void Render() { }
    }

    public class Renderer : Component
    {
        Material _material;

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled; } }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material sharedMaterial { get; set; }
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public Material[] materials { get; set; } = new Material[0];
        public Bounds bounds { get; set; }

        public Material material
        {
            get
            {
                if (_material == null && sharedMaterial != null) _material = new Material(sharedMaterial);
                return _material;
            }
            set { _material = value; sharedMaterial = value; }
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
        public bool flipY { get; set; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        public int positionCount { get; set; }
        public void SetPosition(int index, Vector3 position) { }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }

        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        Mesh _mesh;

        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get { return _mesh ?? (_mesh = sharedMesh ?? new Mesh()); }
            set { _mesh = value; }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public bool isPaused { get; private set; }
        public bool loop { get; set; }
        public float duration { get; set; } = 5f;
        public float time { get; set; }
        public int particleCount { get { return 0; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            isPlaying = true;
            isPaused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { isPaused = true; isPlaying = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public bool IsAlive() { return isPlaying; }
        public bool IsAlive(bool withChildren) { return isPlaying; }
        public void Emit(int count) { }

        IEnumerable<ParticleSystem> Children()
        {
            if (gameObject == null) yield break;
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
                if (!ReferenceEquals(p, this)) yield return p;
        }
    }

    public static class GL
    {
        public const int LINES = 1;
        public const int TRIANGLES = 4;
        public const int QUADS = 7;

        public static Matrix4x4 modelview { get; set; } = Matrix4x4.identity;

        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void MultMatrix(Matrix4x4 m) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
