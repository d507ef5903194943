// Stands in for the Unity engine's Collider, BoxCollider, SphereCollider and MeshCollider (ray and sphere casts only).
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Cast(ray, 0f, distance, out hitInfo);

        // A cast from outside the shape; like the engine, a shape that holds the ray's origin is not hit.
        internal bool Cast(Ray ray, float radius, float distance, out RaycastHit hit)
        {
            hit = default;
            if (!enabled || m_destroyed || !gameObject.activeInHierarchy || !Enter(ray, radius, out float t) || t > distance) return false;
            Vector3 p = ray.GetPoint(t);
            hit = new RaycastHit { collider = this, distance = t, point = radius > 0f ? Surface(p) : p };
            return true;
        }

        // Distance along the ray at which a sphere of that radius (0: a point) first touches the shape.
        internal abstract bool Enter(Ray ray, float radius, out float t);
        // The point of the shape nearest to p.
        internal abstract Vector3 Surface(Vector3 p);

        // Box given in this transform's local space (scale and rotation included).
        internal bool EnterBox(Bounds box, Ray ray, float radius, out float t)
        {
            t = 0f;
            Transform tr = transform;
            Vector3 o = tr.InverseTransformPoint(ray.origin), d = tr.InverseTransformPoint(ray.origin + ray.direction) - o;
            float perUnit = d.magnitude;
            if (perUnit < 1e-9f) return false;
            // A swept sphere meets the box grown by its radius (the grown box has square corners).
            Vector3 s = tr.lossyScale;
            box.extents = new Vector3(Math.Abs(box.extents.x) + radius / Nz(s.x), Math.Abs(box.extents.y) + radius / Nz(s.y), Math.Abs(box.extents.z) + radius / Nz(s.z));
            if (!box.IntersectRay(new Ray(o, d), out float local) || local < 0f) return false;
            t = local / perUnit;
            return true;
        }
        internal Vector3 SurfaceBox(Bounds box, Vector3 p)
        {
            Vector3 q = transform.InverseTransformPoint(p), a = box.min, b = box.max;
            return transform.TransformPoint(new Vector3(Mathf.Clamp(q.x, Math.Min(a.x, b.x), Math.Max(a.x, b.x)),
                Mathf.Clamp(q.y, Math.Min(a.y, b.y), Math.Max(a.y, b.y)), Mathf.Clamp(q.z, Math.Min(a.z, b.z), Math.Max(a.z, b.z))));
        }
        static float Nz(float f) => Math.Max(Math.Abs(f), 1e-6f);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        internal override bool Enter(Ray ray, float radius, out float t) => EnterBox(new Bounds(Vector3.zero, size), ray, radius, out t);
        internal override Vector3 Surface(Vector3 p) => SurfaceBox(new Bounds(Vector3.zero, size), p);
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        // The radius is scaled by the largest scale axis.
        float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
        internal override bool Enter(Ray ray, float extra, out float t)
        {
            t = 0f;
            float r = WorldRadius + extra;
            Vector3 m = ray.origin - transform.position;
            float b = Vector3.Dot(m, ray.direction), c = m.sqrMagnitude - r * r, disc = b * b - c;
            if (c <= 0f || b > 0f || disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            return true;
        }
        internal override Vector3 Surface(Vector3 p)
        {
            Vector3 c = transform.position;
            return c + (p - c).normalized * WorldRadius;
        }
    }

    // No mesh shapes are kept: tested as a unit cube in its transform's space.
    public class MeshCollider : Collider
    {
        internal override bool Enter(Ray ray, float radius, out float t) => EnterBox(new Bounds(Vector3.zero, Vector3.one), ray, radius, out t);
        internal override Vector3 Surface(Vector3 p) => SurfaceBox(new Bounds(Vector3.zero, Vector3.one), p);
    }
}
