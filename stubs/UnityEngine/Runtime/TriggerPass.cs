// Stands in for the Unity engine: the physics step's trigger events (OnTriggerEnter/OnTriggerExit) between overlapping box, sphere and character-controller colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// As in Unity, a pair of enabled colliders on active objects reports when at least one is a trigger and one
    /// moves (has a Rigidbody, its own or a parent's, or is a CharacterController). Each side's object, and its
    /// Rigidbody's object, hears the other collider. Overlap is of world-space boxes around the colliders.
    /// </summary>
    internal static class TriggerPass
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Run()
        {
            var colliders = Engine.FindObjects(typeof(Collider), false).Cast<Collider>()
                .Where(c => c.enabled && (c is BoxCollider || c is SphereCollider || c is CharacterController)).ToArray();
            var bounds = colliders.ToDictionary(c => c, WorldBounds);
            var bodies = colliders.ToDictionary(c => c, Body);
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders.Where(c => c is CharacterController || bodies[c] != null))
                foreach (var b in colliders)
                    if (b.gameObject != a.gameObject && (a.isTrigger || b.isTrigger) && (bodies[a] == null || bodies[a] != bodies[b]) && !now.Contains((b, a)) && bounds[a].Intersects(bounds[b]))
                        now.Add((a, b));
            var before = touching;
            touching = now;
            foreach (var p in now.Where(p => !before.Contains(p) && !before.Contains((p.Item2, p.Item1))).ToArray()) Send(p, "OnTriggerEnter");
            foreach (var p in before.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1)) && Alive(p.Item1) && Alive(p.Item2)).ToArray()) Send(p, "OnTriggerExit");
        }

        static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        static Rigidbody Body(Collider c) { return c.GetComponentInParent<Rigidbody>(); }

        static void Send((Collider, Collider) pair, string message)
        {
            Tell(pair.Item1, pair.Item2, message);
            if (Alive(pair.Item1) && Alive(pair.Item2)) Tell(pair.Item2, pair.Item1, message);
        }

        static void Tell(Collider self, Collider other, string message)
        {
            Engine.SendMessage(self.gameObject, message, other);
            Rigidbody body = Body(self);
            if (body != null && body.gameObject != self.gameObject) Engine.SendMessage(body.gameObject, message, other);
        }

        /// <summary>A CharacterController has Unity's default size: radius 0.5, height 2, centred on its object.</summary>
        static Bounds WorldBounds(Collider c)
        {
            Transform t = c.transform;
            Vector3 scale = t.lossyScale;
            float most = Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
            if (c is SphereCollider s) return new Bounds(t.TransformPoint(s.center), Vector3.one * (2f * s.radius * most));
            if (c is CharacterController) return new Bounds(t.position, new Vector3(1f, 2f, 1f) * most);
            var box = (BoxCollider)c;
            var b = new Bounds(t.TransformPoint(box.center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(box.center + Vector3.Scale(box.size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
            return b;
        }
    }
}
