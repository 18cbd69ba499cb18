// Stand-in for UnityEngine's 2D trigger colliders: overlapping trigger pairs get OnTriggerEnter2D/Stay2D/Exit2D
// each fixed step; shapes are boxes and circles at position + offset, scaled by the lossy scale, rotation ignored
// (engine stand-in; not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each fixed step, Step gathers the enabled colliders sorted by id and tests every pair in
    /// which either side is a trigger and the two are not on one body. It compares the overlapping
    /// set with s_Touching from the previous step: pairs that vanished get OnTriggerExit2D first,
    /// then current pairs get Stay2D or Enter2D in id order. Each message goes to the
    /// MonoBehaviours on both sides.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }

        // Half extents of the world box around the shape.
        internal abstract Vector2 Extents { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2 Extents => new Vector2(WorldRadius, WorldRadius);
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (Object o in Engine.FindObjects(typeof(Collider2D)))
            {
                Collider2D c = (Collider2D)o;
                if (c.enabled)
                {
                    all.Add(c);
                }
            }
            all.Sort((a, b) => a.m_Id.CompareTo(b.m_Id));
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Unity also needs a Rigidbody2D on at least one of the two objects before it
                    // sends trigger messages; here any overlapping pair with a trigger qualifies,
                    // and pairs without a trigger are never resolved as contacts.
                    if ((a.isTrigger || b.isTrigger) && !SameBody(a.transform, b.transform) && Overlap(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            List<(Collider2D, Collider2D)> exits = new List<(Collider2D, Collider2D)>();
            foreach (var pair in s_Touching)
            {
                if (!now.Contains(pair))
                {
                    exits.Add(pair);
                }
            }
            List<(Collider2D, Collider2D)> ordered = new List<(Collider2D, Collider2D)>(now);
            ordered.Sort((x, y) => x.Item1.m_Id != y.Item1.m_Id ? x.Item1.m_Id.CompareTo(y.Item1.m_Id) : x.Item2.m_Id.CompareTo(y.Item2.m_Id));
            HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(s_Touching);
            s_Touching.Clear();
            s_Touching.UnionWith(now);
            foreach (var pair in exits)
            {
                Notify(pair, "OnTriggerExit2D");
            }
            foreach (var pair in ordered)
            {
                Notify(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
        }

        static void Notify((Collider2D, Collider2D) pair, string message)
        {
            Send(pair.Item1, pair.Item2, message);
            Send(pair.Item2, pair.Item1, message);
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            if (Object.IsAlive(to.gameObject) && to.gameObject.activeInHierarchy)
            {
                foreach (Component c in to.gameObject.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        Engine.Call(mb, message, other);
                    }
                }
            }
        }

        // Colliders on one object, or on an object and its descendant, move as one body and never meet.
        static bool SameBody(Transform a, Transform b)
        {
            return Below(a, b) || Below(b, a);
        }

        static bool Below(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.m_Parent)
            {
                if (t == (object)ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.Center, cb = b.Center;
            if (a is CircleCollider2D ra && b is CircleCollider2D rb)
            {
                float r = ra.WorldRadius + rb.WorldRadius;
                return (ca - cb).sqrMagnitude <= r * r;
            }
            if (a is CircleCollider2D || b is CircleCollider2D)
            {
                CircleCollider2D circle = a as CircleCollider2D ?? (CircleCollider2D)b;
                Collider2D box = circle == a ? b : a;
                Vector2 cc = circle.Center, bc = box.Center, e = box.Extents;
                float dx = cc.x - Mathf.Clamp(cc.x, bc.x - e.x, bc.x + e.x);
                float dy = cc.y - Mathf.Clamp(cc.y, bc.y - e.y, bc.y + e.y);
                return dx * dx + dy * dy <= circle.WorldRadius * circle.WorldRadius;
            }
            Vector2 ea = a.Extents, eb = b.Extents;
            return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y;
        }

        internal static void Clear()
        {
            s_Touching.Clear();
        }
    }
}
