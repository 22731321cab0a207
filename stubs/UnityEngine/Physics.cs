// Stand-in for Unity's physics (no simulation): colliders as axis-aligned boxes, raycasts, a falling Rigidbody.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Collider : Component
{
    public bool isTrigger;
    public bool enabled { get => _enabled; set => _enabled = value; }
    /// <summary>
    /// Other collider shapes get a zero-size box at the object's position here, whereas Unity
    /// computes bounds from the real shape.
    /// </summary>
    public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
}

public class BoxCollider : Collider
{
    public Vector3 center, size = Vector3.one;
    // Rotation is ignored: world centre = TransformPoint(center), size scaled by lossyScale.
    public override Bounds bounds
    {
        get { var s = Vector3.Scale(size, transform.lossyScale); return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); }
    }
}

public class Rigidbody : Component
{
    public bool isKinematic, useGravity = true;
    public Vector3 velocity;
}

public struct RaycastHit
{
    public float distance;
    public Collider collider;
}

public static class Physics
{
    /// <summary>
    /// The default mask of -1 takes every layer here, whereas Unity's default mask skips the Ignore
    /// Raycast layer.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = -1) => Hits(origin, direction, maxDistance, layerMask).Any();
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
    {
        hitInfo = Hits(origin, direction, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
        return hitInfo.collider != null;
    }
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

    // Slab test against every enabled collider of an active object in the mask; a box holding the origin is skipped.
    static List<RaycastHit> Hits(Vector3 o, Vector3 d, float max, int mask)
    {
        d = d.normalized;
        var hits = new List<RaycastHit>();
        foreach (var c in Engine.comps.OfType<Collider>())
        {
            if (c.destroyed || !c._enabled || !c.go.Live || (mask & 1 << c.go.layer) == 0) continue;
            var b = c.bounds;
            if (b.Contains(o)) continue;
            float t0 = 0, t1 = max;
            float[] O = { o.x, o.y, o.z }, D = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            bool hit = true;
            for (int i = 0; i < 3 && hit; i++)
            {
                if (Math.Abs(D[i]) < 1e-9f) { hit = O[i] >= lo[i] && O[i] <= hi[i]; continue; }
                float a = (lo[i] - O[i]) / D[i], e = (hi[i] - O[i]) / D[i];
                t0 = Math.Max(t0, Math.Min(a, e)); t1 = Math.Min(t1, Math.Max(a, e));
                hit = t0 <= t1;
            }
            if (hit) hits.Add(new RaycastHit { distance = t0, collider = c });
        }
        return hits;
    }
}
