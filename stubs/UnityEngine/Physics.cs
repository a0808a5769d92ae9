// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Bodies move by velocity, forces
// and gravity; there is no contact detection: contacts come from the start program's touch and part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }
    public enum CollisionDetectionMode2D { Discrete, Continuous }
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;
        public CollisionDetectionMode2D collisionDetectionMode;
        Vector2 force;
        Vector2? target;

        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
            set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation;
        }
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
        public void MovePosition(Vector2 p) => target = p;

        internal void Step(float dt)
        {
            if (target.HasValue) { position = target.Value; target = null; }
            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic) velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
            position += velocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;
        protected virtual Vector2 Size => Vector2.one;
        public Bounds bounds
        {
            get
            {
                var s = transform.localScale;
                // Offset is added unscaled and the box ignores rotation, while Unity's bounds move
                // the offset with the transform's scale and rotation.
                return new Bounds((Vector3)((Vector2)transform.position + offset), new Vector3(Size.x * s.x, Size.y * s.y, 0));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Vector2 Size => size;
    }

    /// <summary>
    /// Here a capsule is a box of its size, and GetComponent&lt;BoxCollider2D&gt; finds it, while
    /// in Unity CapsuleCollider2D does not derive from BoxCollider2D and is not found that way.
    /// </summary>
    public class CapsuleCollider2D : BoxCollider2D { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Each axis of the bounds is scaled by its own localScale component, while Unity scales a
        /// circle's radius by the larger of the x and y scales, so a non-uniform scale gives
        /// different bounds here.
        /// </summary>
        protected override Vector2 Size => new Vector2(radius * 2, radius * 2);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct JointAngleLimits2D
    {
        public float min, max;
    }

    public class HingeJoint2D : Component
    {
        public JointAngleLimits2D limits;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();
        internal static readonly List<(Collider2D a, Collider2D b)> ignored = new List<(Collider2D, Collider2D)>();

        static bool Same((Collider2D a, Collider2D b) p, Collider2D a, Collider2D b) =>
            ReferenceEquals(p.a, a) && ReferenceEquals(p.b, b) || ReferenceEquals(p.a, b) && ReferenceEquals(p.b, a);

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (a == null || b == null) return;
            ignored.RemoveAll(p => Same(p, a, b));
            if (ignore) ignored.Add((a, b));
        }

        // Contact between two objects begins: Enter to both sides' scripts.
        public static string Touch(GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null) return $"{(ca == null ? a.name : b.name)} has no collider";
            if (ignored.Any(p => Same(p, ca, cb))) return $"{a.name} and {b.name} ignore each other";
            if (contacts.Any(p => Same(p, ca, cb))) return $"{a.name} already touches {b.name}";
            contacts.Add((ca, cb));
            Message(ca, cb, "Enter");
            return $"{a.name} touches {b.name}";
        }

        public static string Part(GameObject a, GameObject b)
        {
            int i = contacts.FindIndex(p => p.a.gameObject == a && p.b.gameObject == b || p.a.gameObject == b && p.b.gameObject == a);
            if (i < 0) return $"{a.name} does not touch {b.name}";
            var (ca, cb) = contacts[i];
            contacts.RemoveAt(i);
            Message(ca, cb, "Exit");
            return $"{a.name} parts from {b.name}";
        }

        static void Message(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendToScripts(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.SendToScripts(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.SendToScripts(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
                Engine.SendToScripts(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
            }
        }

        // One fixed step: bodies move, and contacts between active objects stay.
        internal static void Step(float dt)
        {
            foreach (var rb in Engine.Find<Rigidbody2D>().ToList()) rb.Step(dt);
            foreach (var (a, b) in contacts.ToList())
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Message(a, b, "Stay");
        }

        // go is about to be destroyed: its contacts end with Exit.
        internal static void Leave(GameObject go)
        {
            foreach (var (a, b) in contacts.Where(p => p.a.gameObject == go || p.b.gameObject == go).ToList())
            {
                contacts.Remove((a, b));
                Message(a, b, "Exit");
            }
        }

        internal static void Drop(GameObject go)
        {
            contacts.RemoveAll(p => p.a.destroyed || p.b.destroyed || ReferenceEquals(p.a.gameObject, go) || ReferenceEquals(p.b.gameObject, go));
            ignored.RemoveAll(p => p.a.destroyed || p.b.destroyed);
        }
    }
}
