// Stand-in for Unity's 2D physics, boxes only: colliders, bodies, raycasts, linecasts and the layer
// collision matrix. Contacts are found in EngineHost's player loop. Not a physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal bool HasArea()
        {
            Bounds b = bounds;
            return b.size.x > 0f && b.size.y > 0f;
        }

        internal bool Contains(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            Bounds a = bounds, b = other.bounds;
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;

        // Centred at position + offset, size times |localScale|.
        public override Bounds bounds
        {
            get
            {
                // Rotation is ignored and the offset is not scaled, unlike Unity, which rotates
                // the box and scales the offset with the transform.
                Vector3 vPos = transform.position;
                Vector3 vScale = transform.localScale;
                return new Bounds(new Vector3(vPos.x + offset.x, vPos.y + offset.y, vPos.z),
                    new Vector3(size.x * Math.Abs(vScale.x), size.y * Math.Abs(vScale.y), 0f));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// The body moves at once, unlike Unity's MovePosition, which moves it during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }

        public Collider2D collider { get; private set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        /// <summary>
        /// Only the collider's own object is searched, unlike Unity, which gives the collider's
        /// attached body even when it sits on a parent.
        /// </summary>
        public Rigidbody2D rigidbody { get { return collider == null ? null : collider.GetComponent<Rigidbody2D>(); } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        internal static HashSet<(int, int)> s_Ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            s_Ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        internal static bool IsIgnored(int layer1, int layer2)
        {
            return s_Ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        /// <summary>The nearest collider that the ray meets; a zero direction tests the origin point,
        /// and a ray that starts inside a collider hits it.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            float fLength = (float)Math.Sqrt(Vector2.SqrMagnitude(direction));
            RaycastHit2D best = new RaycastHit2D();
            float fBest = float.PositiveInfinity;
            foreach (Collider2D c in EngineHost.SceneColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float fHit;
                if (fLength < 1E-06f)
                {
                    if (!c.Contains(origin))
                        continue;
                    fHit = 0f;
                }
                else if (!RayMeetsBox(origin, direction * (1f / fLength), c.bounds, out fHit) || fHit > distance)
                    continue;
                if (fHit < fBest)
                {
                    fBest = fHit;
                    best.collider = c;
                }
            }
            return best;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            Vector2 vLine = end - start;
            return Raycast(start, vLine, (float)Math.Sqrt(Vector2.SqrMagnitude(vLine)), layerMask);
        }

        static bool RayMeetsBox(Vector2 origin, Vector2 direction, Bounds box, out float fEnter)
        {
            fEnter = 0f;
            float fExit = float.PositiveInfinity;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y };
            float[] min = { box.min.x, box.min.y }, max = { box.max.x, box.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1E-09f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                fEnter = Math.Max(fEnter, Math.Min(t1, t2));
                fExit = Math.Min(fExit, Math.Max(t1, t2));
                if (fEnter > fExit)
                    return false;
            }
            return true;
        }

        // What the mouse is over: the collider nearest the camera (lowest z) at a world point.
        internal static Collider2D FrontColliderAt(Vector3 point)
        {
            Collider2D front = null;
            foreach (Collider2D c in EngineHost.SceneColliders())
                if (c.gameObject.layer != 2 && c.Contains(point) && (front == null || c.transform.position.z < front.transform.position.z))
                    front = c;
            return front;
        }
    }
}
