// Stand-in for UnityEngine's 2D physics (Physics2D, Rigidbody2D, colliders, Collision2D, LayerMask; plain, axis-aligned shapes).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public struct LayerMask
    {
        /// <summary>The project's layers: Unity's built-in ones, then the game's (Ball 8, Player 9).</summary>
        private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Ball", "Player" };

        /// <summary>The layer's index, -1 for a name not in the table.</summary>
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < s_Names.Length; i++) if (s_Names[i] != null && s_Names[i] == layerName) return i;
            return -1;
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
        public float friction = 0.4f;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>What the receiver of OnCollisionEnter2D/Exit2D is told; `collider` is the incoming one.</summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D incoming, ContactPoint2D contact)
        {
            collider = incoming;
            rigidbody = incoming.m_Body;
            contacts = new[] { contact };
        }

        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
        public ContactPoint2D[] contacts { get; }

        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
    }

    public class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> s_All = new List<Rigidbody2D>();

        private Vector2 m_Velocity;
        private Vector2 m_Force;
        private bool m_Sleeping;

        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        /// <summary>Kept, not applied: the game only freezes rotation, and bodies here do not turn.</summary>
        public RigidbodyConstraints2D constraints;
        /// <summary>Used by this body's colliders that have no material of their own.</summary>
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D() { Register(); }

        private void OnEnable() { Register(); }

        private void OnDestroy() { s_All.Remove(this); }

        private void Register() { if (!s_All.Contains(this)) s_All.Add(this); }

        /// <summary>Setting a non-zero velocity wakes the body.</summary>
        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; if (value.x != 0f || value.y != 0f) m_Sleeping = false; }
        }

        /// <summary>The body's world position (its transform's), z kept.</summary>
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>Force: added over the next physics step (v += F/m * dt). Impulse: v += F/m at once. Wakes the body.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) m_Velocity += force / mass;
            else m_Force += force;
            m_Sleeping = false;
        }

        /// <summary>Stops the body (velocity and pending force cleared) until WakeUp, a force or a velocity.</summary>
        public void Sleep() { m_Sleeping = true; m_Velocity = Vector2.zero; m_Force = Vector2.zero; angularVelocity = 0f; }

        public void WakeUp() { m_Sleeping = false; }

        /// <summary>True for an awake body: the only kind collisions push.</summary>
        internal bool Movable { get { return !m_Sleeping; } }

        internal float InverseMass { get { return Movable && mass > 0f ? 1f / mass : 0f; } }

        internal Vector2 PhysicsVelocity
        {
            get { return Movable ? m_Velocity : Vector2.zero; }
        }

        internal void ApplyForce(float dt)
        {
            if (Movable && mass > 0f) Push(m_Force * (dt / mass));
            m_Force = Vector2.zero;
        }

        internal void Integrate(float dt)
        {
            if (m_Sleeping) return;
            Push(Physics2D.gravity * (gravityScale * dt));
            Shift(m_Velocity * dt);
        }

        internal void Push(Vector2 dv) { m_Velocity += dv; }

        internal void Shift(Vector2 d)
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + d.x, p.y + d.y, p.z);
        }
    }

    /// <summary>
    /// A 2D collider, axis-aligned (rotation is ignored). Its centre is the transform's world
    /// position plus offset, and its size follows the product of localScale up the parents.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> s_All = new List<Collider2D>();

        /// <summary>The body found for this step.</summary>
        internal Rigidbody2D m_Body;

        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        protected Collider2D() { Register(); }

        private void OnEnable() { Register(); }

        private void OnDestroy() { s_All.Remove(this); }

        private void Register() { if (!s_All.Contains(this)) s_All.Add(this); }

        /// <summary>The Rigidbody2D on this object or the nearest parent, or null (a static collider).</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal abstract bool IsCircle { get; }

        /// <summary>Half extents in world units for a box; radius in both for a circle.</summary>
        internal abstract Vector2 Extents(Vector2 scale);

        internal void Shape(out Vector2 center, out Vector2 half)
        {
            float sx = 1f, sy = 1f;
            for (Transform t = transform; t != null; t = t.parent) { sx *= t.localScale.x; sy *= t.localScale.y; }
            Vector3 p = transform.position;
            center = new Vector2(p.x + offset.x * sx, p.y + offset.y * sy);
            half = Extents(new Vector2(Mathf.Abs(sx), Mathf.Abs(sy)));
        }

        internal PhysicsMaterial2D Material
        {
            get { return sharedMaterial != null ? sharedMaterial : m_Body != null ? m_Body.sharedMaterial : null; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override bool IsCircle { get { return false; } }

        internal override Vector2 Extents(Vector2 scale) { return new Vector2(size.x * scale.x, size.y * scale.y) * 0.5f; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool IsCircle { get { return true; } }

        internal override Vector2 Extents(Vector2 scale) { float r = radius * Mathf.Max(scale.x, scale.y); return new Vector2(r, r); }
    }

    /// <summary>
    /// The 2D world. Step moves the bodies (gravity, forces, velocity), pushes overlapping
    /// colliders apart with a bounce and friction, then sends OnCollisionEnter2D when a pair
    /// starts touching and OnCollisionExit2D when it stops, to both sides.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>Approach speeds below this do not bounce (Unity's velocityThreshold).</summary>
        private const float k_BounceThreshold = 1f;
        /// <summary>Gap within which a pair still counts as touching.</summary>
        private const float k_ContactSkin = 0.01f;
        private const float k_MaxMovePerSubstep = 0.1f;

        private sealed class Contact
        {
            public Collider2D a, b;
            public Vector2 point;
        }

        private static readonly int[] s_IgnoreMasks = new int[32];
        private static List<Contact> s_Touching = new List<Contact>();
        private static List<Contact> s_Previous = new List<Contact>();

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) return;
            if (ignore) { s_IgnoreMasks[layer1] |= 1 << layer2; s_IgnoreMasks[layer2] |= 1 << layer1; }
            else { s_IgnoreMasks[layer1] &= ~(1 << layer2); s_IgnoreMasks[layer2] &= ~(1 << layer1); }
        }

        private static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return layer1 >= 0 && layer1 < 32 && layer2 >= 0 && layer2 < 32 && (s_IgnoreMasks[layer1] & (1 << layer2)) != 0;
        }

        /// <summary>One fixed step of dt seconds; the engine calls it after FixedUpdate.</summary>
        public static void Step(float dt)
        {
            if (dt <= 0f) return;
            Rigidbody2D.s_All.RemoveAll(r => r == null);
            Collider2D.s_All.RemoveAll(c => c == null);
            List<Rigidbody2D> bodies = Rigidbody2D.s_All.FindAll(r => r.gameObject.activeInHierarchy);
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (Collider2D c in Collider2D.s_All)
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
                c.m_Body = c.attachedRigidbody;
                colliders.Add(c);
            }

            float maxSpeed = 0f;
            foreach (Rigidbody2D r in bodies)
            {
                r.ApplyForce(dt);
                maxSpeed = Mathf.Max(maxSpeed, r.PhysicsVelocity.magnitude);
            }
            int substeps = Mathf.Clamp(Mathf.CeilToInt(maxSpeed * dt / k_MaxMovePerSubstep), 1, 8);
            float h = dt / substeps;
            s_Touching = new List<Contact>();
            for (int s = 0; s < substeps; s++)
            {
                foreach (Rigidbody2D r in bodies) r.Integrate(h);
                for (int i = 0; i < colliders.Count; i++)
                    for (int j = i + 1; j < colliders.Count; j++) Collide(colliders[i], colliders[j]);
            }

            List<Contact> previous = s_Previous;
            s_Previous = s_Touching;
            foreach (Contact c in s_Touching) if (Find(previous, c.a, c.b) == null) Send("OnCollisionEnter2D", c);
            foreach (Contact c in previous) if (Find(s_Touching, c.a, c.b) == null) Send("OnCollisionExit2D", c);
        }

        private static Contact Find(List<Contact> list, Collider2D a, Collider2D b)
        {
            foreach (Contact c in list)
                if ((ReferenceEquals(c.a, a) && ReferenceEquals(c.b, b)) || (ReferenceEquals(c.a, b) && ReferenceEquals(c.b, a))) return c;
            return null;
        }

        private static void Collide(Collider2D a, Collider2D b)
        {
            Rigidbody2D ra = a.m_Body, rb = b.m_Body;
            if (ra != null && ReferenceEquals(ra, rb)) return;
            if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) return;
            if ((ra == null || !ra.Movable) && (rb == null || !rb.Movable))
            {
                // Neither side moves (no body, or asleep): a touch stays as it was.
                Contact kept = Find(s_Previous, a, b);
                if (kept != null && Find(s_Touching, a, b) == null) s_Touching.Add(kept);
                return;
            }

            Vector2 n, point;
            float depth;
            Test(a, b, out n, out depth, out point);
            if (depth < -k_ContactSkin) return;
            Vector2 va = ra != null ? ra.PhysicsVelocity : Vector2.zero;
            Vector2 vb = rb != null ? rb.PhysicsVelocity : Vector2.zero;
            if (Find(s_Touching, a, b) == null)
                s_Touching.Add(new Contact { a = a, b = b, point = point });
            if (depth <= 0f) return;

            float ia = ra != null ? ra.InverseMass : 0f, ib = rb != null ? rb.InverseMass : 0f;
            float sum = ia + ib;
            if (sum <= 0f) return;
            if (ia > 0f) ra.Shift(n * (-depth * ia / sum));
            if (ib > 0f) rb.Shift(n * (depth * ib / sum));

            Vector2 rel = vb - va;
            float vn = Vector2.Dot(rel, n);
            if (vn >= 0f) return;
            float e = -vn > k_BounceThreshold ? Mathf.Max(Bounciness(a), Bounciness(b)) : 0f;
            float jn = -(1f + e) * vn / sum;
            if (ia > 0f) ra.Push(n * (-jn * ia));
            if (ib > 0f) rb.Push(n * (jn * ib));

            Vector2 tangent = rel - n * vn;
            float speed = tangent.magnitude;
            if (speed < 1e-5f) return;
            float jt = Mathf.Min(speed / sum, Mathf.Sqrt(Friction(a) * Friction(b)) * jn);
            tangent /= speed;
            if (ia > 0f) ra.Push(tangent * (jt * ia));
            if (ib > 0f) rb.Push(tangent * (-jt * ib));
        }

        /// <summary>A material's value, else 0.5 for a circle (a ball bounces) and 0 for a box.</summary>
        private static float Bounciness(Collider2D c)
        {
            PhysicsMaterial2D m = c.Material;
            return m != null ? m.bounciness : c.IsCircle ? 0.5f : 0f;
        }

        /// <summary>A material's value, else 0.1 for a circle (it would roll) and 0.4 for a box.</summary>
        private static float Friction(Collider2D c)
        {
            PhysicsMaterial2D m = c.Material;
            return m != null ? m.friction : c.IsCircle ? 0.1f : 0.4f;
        }

        /// <summary>Normal n from a to b, penetration depth (negative: the gap) and a contact point.</summary>
        private static void Test(Collider2D a, Collider2D b, out Vector2 n, out float depth, out Vector2 point)
        {
            Vector2 ca, ha, cb, hb;
            a.Shape(out ca, out ha);
            b.Shape(out cb, out hb);
            if (a.IsCircle && b.IsCircle)
            {
                Vector2 d = cb - ca;
                float dist = d.magnitude;
                n = dist > 1e-6f ? d / dist : new Vector2(0f, 1f);
                depth = ha.x + hb.x - dist;
                point = ca + n * ha.x;
            }
            else if (a.IsCircle) CircleBox(ca, ha.x, cb, hb, out n, out depth, out point);
            else if (b.IsCircle)
            {
                CircleBox(cb, hb.x, ca, ha, out n, out depth, out point);
                n = -n;
            }
            else
            {
                Vector2 d = cb - ca;
                float ox = ha.x + hb.x - Mathf.Abs(d.x), oy = ha.y + hb.y - Mathf.Abs(d.y);
                n = ox < oy ? new Vector2(Mathf.Sign(d.x), 0f) : new Vector2(0f, Mathf.Sign(d.y));
                depth = Mathf.Min(ox, oy);
                point = new Vector2(
                    (Mathf.Max(ca.x - ha.x, cb.x - hb.x) + Mathf.Min(ca.x + ha.x, cb.x + hb.x)) * 0.5f,
                    (Mathf.Max(ca.y - ha.y, cb.y - hb.y) + Mathf.Min(ca.y + ha.y, cb.y + hb.y)) * 0.5f);
            }
        }

        /// <summary>Circle (c, r) against box (b, half h); n points from the circle into the box.</summary>
        private static void CircleBox(Vector2 c, float r, Vector2 b, Vector2 h, out Vector2 n, out float depth, out Vector2 point)
        {
            Vector2 p = c - b;
            Vector2 q = new Vector2(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y));
            if (q.x == p.x && q.y == p.y)
            {
                // Centre inside the box: leave by the nearest side.
                float dx = h.x - Mathf.Abs(p.x), dy = h.y - Mathf.Abs(p.y);
                Vector2 outward = dx < dy ? new Vector2(Mathf.Sign(p.x), 0f) : new Vector2(0f, Mathf.Sign(p.y));
                n = -outward;
                depth = Mathf.Min(dx, dy) + r;
                point = b + (dx < dy ? new Vector2(outward.x * h.x, p.y) : new Vector2(p.x, outward.y * h.y));
                return;
            }
            Vector2 gap = p - q;
            float dist = gap.magnitude;
            n = -gap / dist;
            depth = r - dist;
            point = b + q;
        }

        /// <summary>Tells the game objects of each still-existing side (the collider's and its body's).</summary>
        private static void Send(string message, Contact c)
        {
            Notify(message, c.b, c.a, c.point);
            Notify(message, c.a, c.b, c.point);
        }

        private static void Notify(string message, Collider2D incoming, Collider2D self, Vector2 point)
        {
            if (self == null || incoming == null) return;
            Collision2D collision = new Collision2D(incoming, new ContactPoint2D { point = point });
            GameObject go = self.gameObject;
            go.SendMessage(message, collision);
            if (self.m_Body != null && self.m_Body.gameObject != go) self.m_Body.gameObject.SendMessage(message, collision);
        }
    }
}
