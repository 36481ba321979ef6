// Stands in for the Unity engine: Physics.Raycast against the enabled box, sphere and mesh colliders of active objects.
namespace UnityEngine
{
    /// <summary>
    /// As in Unity's defaults: triggers are hit, a ray starting inside a box or sphere does not hit it, and a mesh
    /// is hit on the front of its triangles only. The hit is the nearest one.
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hitInfo;
            return Raycast(origin, direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            foreach (Collider c in Engine.FindObjects(typeof(Collider), false))
            {
                float distance;
                Vector3 normal;
                if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0 || !Hit(c, origin, dir, out distance, out normal)) continue;
                if (distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, point = origin + dir * distance, normal = normal, distance = distance };
            }
            return hitInfo.collider != null;
        }

        static bool Hit(Collider c, Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            Transform t = c.transform;
            distance = 0f;
            normal = Vector3.zero;
            var sphere = c as SphereCollider;
            if (sphere != null)
            {
                Vector3 scale = t.lossyScale, center = t.TransformPoint(sphere.center), to = origin - center;
                float radius = sphere.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
                float b = Vector3.Dot(to, dir), inside = to.sqrMagnitude - radius * radius, disc = b * b - inside;
                if (inside <= 0f || b > 0f || disc < 0f) return false;
                distance = -b - Mathf.Sqrt(disc);
                normal = (origin + dir * distance - center).normalized;
                return true;
            }
            // Boxes and meshes are met in the collider's own space, where the ray's steps keep their world length.
            Vector3 from = t.InverseTransformPoint(origin), way = t.InverseTransformVector(dir);
            int axis;
            var box = c as BoxCollider;
            if (box != null)
            {
                if (!Slab(from - box.center, way, box.size * 0.5f, out distance, out axis) || distance < 0f) return false;
                Vector3 side = Vector3.zero;
                side[axis] = way[axis] > 0f ? -1f : 1f;
                normal = t.TransformDirection(side);
                return true;
            }
            var meshCollider = c as MeshCollider;
            if (meshCollider == null || meshCollider.sharedMesh == null) return false;
            Mesh mesh = meshCollider.sharedMesh;
            if (!Slab(from - mesh.bounds.center, way, mesh.bounds.extents, out distance, out axis)) return false;
            Vector3[] v = mesh.vertices;
            int[] tris = mesh.triangles;
            distance = Mathf.Infinity;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                // Moller-Trumbore; det is positive only when the ray meets the triangle's front (clockwise) side.
                Vector3 a = v[tris[i]], e1 = v[tris[i + 1]] - a, e2 = v[tris[i + 2]] - a, p = Vector3.Cross(way, e2);
                float det = Vector3.Dot(e1, p);
                if (det <= 1e-8f) continue;
                Vector3 o = from - a, q = Vector3.Cross(o, e1);
                float u = Vector3.Dot(o, p) / det, w = Vector3.Dot(way, q) / det, d = Vector3.Dot(e2, q) / det;
                if (u < 0f || w < 0f || u + w > 1f || d < 0f || d >= distance) continue;
                distance = d;
                normal = Vector3.Cross(t.TransformVector(e1), t.TransformVector(e2)).normalized;
            }
            return distance < Mathf.Infinity;
        }

        /// <summary>Where a ray enters the box of these half sizes about the origin (negative when it starts inside), and across which axis.</summary>
        static bool Slab(Vector3 from, Vector3 way, Vector3 half, out float enter, out int axis)
        {
            enter = -Mathf.Infinity;
            axis = 0;
            float leave = Mathf.Infinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(way[i]) < 1e-8f)
                {
                    if (Mathf.Abs(from[i]) > half[i]) return false;
                    continue;
                }
                float near = (-half[i] - from[i]) / way[i], far = (half[i] - from[i]) / way[i];
                if (near > far) { float swap = near; near = far; far = swap; }
                if (near > enter) { enter = near; axis = i; }
                leave = Mathf.Min(leave, far);
            }
            return enter <= leave && leave >= 0f;
        }
    }
}
