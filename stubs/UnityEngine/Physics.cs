// Stand-in for Unity's physics, kept plain: box colliders whose world boxes start to overlap (one of
// them a trigger) get OnTriggerEnter on both objects; OverlapSphere by layer; rigidbodies keep state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };
        static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "item" };
        public static int NameToLayer(string name) => Array.IndexOf(s_Names, name);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual (Vector3 min, Vector3 max) WorldBounds() => (transform.position, transform.position);
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override (Vector3 min, Vector3 max) WorldBounds()
        {
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + new Vector3(size.x * ((i & 1) - 0.5f), size.y * (((i >> 1) & 1) - 0.5f), size.z * (((i >> 2) & 1) - 0.5f));
                var w = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
            return (min, max);
        }
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        /// <summary>Rigid-body motion is not simulated; the force is only accepted.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
    }

    public sealed class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Active() => Engine.LiveObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Active().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0).Where(c =>
            {
                var (min, max) = c.WorldBounds();
                float dx = Math.Max(0, Math.Max(min.x - position.x, position.x - max.x));
                float dy = Math.Max(0, Math.Max(min.y - position.y, position.y - max.y));
                float dz = Math.Max(0, Math.Max(min.z - position.z, position.z - max.z));
                return dx * dx + dy * dy + dz * dz <= radius * radius;
            }).ToArray();
        }

        internal static void Simulate()
        {
            var colliders = Active().Select(c => (c, b: c.WorldBounds())).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var enters = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, ba) = colliders[i];
                    var (b, bb) = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if (ba.max.x < bb.min.x || bb.max.x < ba.min.x || ba.max.y < bb.min.y || bb.max.y < ba.min.y
                        || ba.max.z < bb.min.z || bb.max.z < ba.min.z) continue;
                    now.Add((a, b));
                    if (!Engine.Touching.Contains((a, b))) enters.Add((a, b));
                }
            Engine.Touching.Clear();
            Engine.Touching.UnionWith(now);
            foreach (var (a, b) in enters)
            {
                if (a.m_Destroyed || b.m_Destroyed) continue;
                Engine.SendTrigger(a, b);
                Engine.SendTrigger(b, a);
            }
        }
    }
}
