// Stand-in for Unity's cameras, renderers, meshes and particles: state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera current { get; set; }

        /// <summary>
        /// Setting aspect does nothing in this stub; in Unity it fixes the ratio until ResetAspect
        /// is called.
        /// </summary>
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 1f;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Matrix4x4 worldToCameraMatrix { get { return transform.worldToLocalMatrix; } }

        // An orthographic projection centred on the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float h = orthographicSize, w = h * aspect;
            return new Vector3((p.x / w + 1f) * 0.5f * pixelWidth, (p.y / h + 1f) * 0.5f * pixelHeight, p.z);
        }
    }

    public class Renderer : Component
    {
        Material _material;
        Material[] _materials;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get; set; }

        // Each renderer has its own material (a copy of the shared one, else a blank one).
        public Material material
        {
            get { return _material ?? (_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null)); }
            set { _material = value; sharedMaterial = value; }
        }

        public Material[] materials
        {
            get { return _materials ?? new[] { material }; }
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
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// The getter hands out the stored array itself, so edits to it change the mesh; Unity
        /// returns a fresh copy on each read.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        Mesh _mesh;

        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            // The first read keeps sharedMesh itself, so changes made through mesh also reach the
            // shared mesh; Unity clones the shared mesh on first access.
            get { return _mesh ?? (_mesh = sharedMesh ?? new Mesh()); }
            set { _mesh = value; }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            isPlaying = true;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
        }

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

        public static Matrix4x4 modelview { get; set; } = Matrix4x4.identity;

        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
