// Stands in for the Unity engine's physics queries, colliders and layer masks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// This is a fixed table of layer names by index, where Unity reads them from the project's
        /// layer settings. Layers past the end of this array have no name.
        /// </summary>
        private static readonly string[] Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "Actor", "Stage", "BreakableObject", "InputRaycastable", "ActorSkillPick"
        };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
        }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; private set; }

        public Vector3 size { get; private set; }

        public bool Contains(Vector3 point)
        {
            var d = point - center;
            return Math.Abs(d.x) <= size.x / 2f && Math.Abs(d.y) <= size.y / 2f && Math.Abs(d.z) <= size.z / 2f;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        /// <summary>
        /// Unity's Ray normalizes its direction, but this field keeps whatever is assigned.
        /// RaycastAll uses it as given, so a direction of length 2 halves the distances it reports.
        /// SphereCastAll normalizes its direction itself.
        /// </summary>
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.distance = distance;
        }

        public Collider collider { get; private set; }

        public Vector3 point { get; private set; }

        public float distance { get; private set; }
    }

    /// <summary>Sphere, box, and capsule (along local Y) colliders, scaled by lossyScale.</summary>
    public abstract class Collider : Component
    {
        /// <summary>
        /// None of these colliders has a center offset, as Unity colliders do: each shape sits on
        /// its transform's position.
        /// </summary>
        public abstract Bounds bounds { get; }

        /// <summary>The point itself when it is inside.</summary>
        public abstract Vector3 ClosestPoint(Vector3 position);

        /// <summary>The closest point of a segment thickened by a radius.</summary>
        internal static Vector3 Closest(Vector3 p, Vector3 a, Vector3 b, float radius)
        {
            var ab = b - a;
            float t = ab.sqrMagnitude > 0f ? Math.Max(0f, Math.Min(1f, Vector3.Dot(p - a, ab) / ab.sqrMagnitude)) : 0f;
            var q = a + ab * t;
            var d = p - q;
            return d.magnitude <= radius ? p : q + d.normalized * radius;
        }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        private float WorldRadius
        {
            get
            {
                var s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        public override Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.one * (2f * WorldRadius)); }
        }

        public override Vector3 ClosestPoint(Vector3 position)
        {
            return Closest(position, transform.position, transform.position, WorldRadius);
        }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        private void Shape(out Vector3 a, out Vector3 b, out float r)
        {
            var s = transform.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            var half = transform.rotation * Vector3.up * Math.Max(0f, height * Math.Abs(s.y) / 2f - r);
            a = transform.position - half;
            b = transform.position + half;
        }

        public override Bounds bounds
        {
            get
            {
                Shape(out var a, out var b, out var r);
                var d = b - a;
                return new Bounds((a + b) / 2f, new Vector3(Math.Abs(d.x), Math.Abs(d.y), Math.Abs(d.z)) + Vector3.one * (2f * r));
            }
        }

        public override Vector3 ClosestPoint(Vector3 position)
        {
            Shape(out var a, out var b, out var r);
            return Closest(position, a, b, r);
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        private Vector3 Half
        {
            get
            {
                var h = Vector3.Scale(size, transform.lossyScale) / 2f;
                return new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            }
        }

        public override Bounds bounds
        {
            get
            {
                var q = transform.rotation;
                var h = Half;
                var ax = q * new Vector3(h.x, 0f, 0f);
                var ay = q * new Vector3(0f, h.y, 0f);
                var az = q * new Vector3(0f, 0f, h.z);
                var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(transform.position, e * 2f);
            }
        }

        public override Vector3 ClosestPoint(Vector3 position)
        {
            var q = transform.rotation;
            var h = Half;
            var local = Quaternion.Inverse(q) * (position - transform.position);
            local = new Vector3(Math.Max(-h.x, Math.Min(h.x, local.x)), Math.Max(-h.y, Math.Min(h.y, local.y)),
                Math.Max(-h.z, Math.Min(h.z, local.z)));
            return transform.position + q * local;
        }
    }

    public static class Physics
    {
        private const int DefaultRaycastLayers = ~(1 << 2);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c => Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return RaycastAll(ray, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>Colliders that hold the ray's origin are not hit, as in Unity.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return Sweep(ray.origin, 0f, ray.direction, maxDistance, layerMask);
        }

        /// <summary>Colliders touching the sphere at the start are hit at distance 0 with a zero point.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            return Sweep(origin, radius, direction.normalized, maxDistance, layerMask);
        }

        private static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Runtime.Live.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g._components.OfType<Collider>()).ToList();
        }

        /// <summary>
        /// The gap between the moving sphere and a convex collider is convex along the path, so a
        /// ternary search finds its smallest value and a bisection the first touch before it.
        /// </summary>
        private static RaycastHit[] Sweep(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(layerMask))
            {
                Func<float, float> gap = t =>
                {
                    var p = origin + direction * t;
                    // The 1e-4 skin counts a collider as touched slightly before the surface. A
                    // ray hit's point and distance therefore stop about that much short, and they
                    // come from a numeric search rather than an exact intersection as in Unity.
                    return Vector3.Distance(c.ClosestPoint(p), p) - radius - 1e-4f;
                };
                if (gap(0f) <= 0f)
                {
                    if (radius > 0f)
                    {
                        hits.Add(new RaycastHit(c, Vector3.zero, 0f));
                    }
                    continue;
                }
                var b = c.bounds;
                float middle = Vector3.Dot(b.center - origin, direction);
                float reach = b.size.magnitude / 2f + radius;
                float start = Math.Max(0f, middle - reach);
                float lo = start;
                float hi = Math.Min(maxDistance, middle + reach);
                if (lo > hi)
                {
                    continue;
                }
                for (int i = 0; i < 100; i++)
                {
                    float m1 = lo + (hi - lo) / 3f;
                    float m2 = hi - (hi - lo) / 3f;
                    if (gap(m1) <= gap(m2))
                    {
                        hi = m2;
                    }
                    else
                    {
                        lo = m1;
                    }
                }
                if (gap(hi) > 0f)
                {
                    continue;
                }
                lo = start;
                for (int i = 0; i < 60; i++)
                {
                    float m = (lo + hi) / 2f;
                    if (gap(m) <= 0f)
                    {
                        hi = m;
                    }
                    else
                    {
                        lo = m;
                    }
                }
                var point = origin + direction * hi;
                hits.Add(new RaycastHit(c, radius > 0f ? c.ClosestPoint(point) : point, hi));
            }
            return hits.ToArray();
        }
    }
}
