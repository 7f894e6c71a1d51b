// Stand-in for Unity's renderers and camera (no drawing; MeshFilter.mesh instancing as in Unity).
using System;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 extents;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        // No geometry is kept: the bounds are empty.
        public Bounds bounds => default;
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        Mesh instance;

        // Reading gives this filter's own copy of sharedMesh, named "<name> Instance", made on first read.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) instance = sharedMesh = new Mesh();
                else if (!ReferenceEquals(instance, sharedMesh))
                {
                    instance = new Mesh();
                    instance.name = sharedMesh.name + " Instance";
                    sharedMesh = instance;
                }
                return instance;
            }
            set { sharedMesh = value; }
        }
    }

    public class Camera : Behaviour
    {
        const float FieldOfView = 60f;

        // The enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = (float)Math.Tan(FieldOfView * Math.PI / 360.0);
            Vector3 d = new Vector3((2f * pos.x / Screen.width - 1f) * t * Screen.width / Screen.height, (2f * pos.y / Screen.height - 1f) * t, 1f);
            return new Ray(transform.position, transform.rotation * d.normalized);
        }
    }
}
