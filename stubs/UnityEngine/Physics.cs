// Stand-in for UnityEngine's physics: no collision geometry. Rigidbody moves by its velocity every
// fixed step unless its position is frozen (gravity is not modelled, as there is no floor); contacts
// are reported by the host (Enter/Exit/Hit) and reach the behaviours of both objects; Raycast hits
// the nearest enabled collider whose bounds the ray crosses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;
        public bool useGravity = true;
        [NoClone] Vector3 pendingVelocityChange;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        // Forces are gathered and applied in the physics step, after FixedUpdate, as in Unity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                // Nothing is divided by mass here, so Force matches Acceleration and, below,
                // Impulse matches VelocityChange; Unity divides Force and Impulse by the body's
                // mass.
                case ForceMode.Force: pendingVelocityChange += force * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: pendingVelocityChange += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: pendingVelocityChange += force; break;
                default: pendingVelocityChange += force; break;
            }
        }

        internal void Step(float dt)
        {
            velocity += pendingVelocityChange;
            pendingVelocityChange = Vector3.zero;
            // Only the position moves here: angularVelocity, drag and the rotation flags of
            // constraints have no effect, whereas Unity also turns the body by its angular
            // velocity.
            Vector3 d = velocity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) d.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) d.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) d.z = 0;
            transform.position += d;
        }
    }

    public class Collider : Component
    {
        bool isEnabled = true;
        public bool enabled { get => isEnabled; set => isEnabled = value; }
        public bool isTrigger;
        protected virtual Vector3 Size => Vector3.one;
        /// <summary>
        /// The box is centred on the object's position with the unscaled, unrotated size, while
        /// Unity's bounds also account for the collider's center, the transform's scale and its
        /// rotation.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Size);
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        protected override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        protected override Vector3 Size => Vector3.one * radius * 2;
    }

    public class MeshCollider : Collider { }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        static readonly List<(Collider a, Collider b, bool collision)> contacts = new List<(Collider, Collider, bool)>();

        static bool Usable(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        static void Send(Collider a, Collider b, string message, bool collision)
        {
            foreach (var mb in a.gameObject.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) Engine.Call(mb, message, collision ? new Collision { collider = b } : (object)b);
            foreach (var mb in b.gameObject.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) Engine.Call(mb, message, collision ? new Collision { collider = a } : (object)a);
        }

        static bool Begin(GameObject a, GameObject b, bool collision)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!Usable(ca) || !Usable(cb)) return false;
            contacts.RemoveAll(c => c.a == ca && c.b == cb);
            contacts.Add((ca, cb, collision));
            Send(ca, cb, collision ? "OnCollisionEnter" : "OnTriggerEnter", collision);
            return true;
        }

        // The host: b starts overlapping a (a trigger contact).
        public static bool Enter(GameObject a, GameObject b) => Begin(a, b, false);
        // The host: b collides with a.
        public static bool Hit(GameObject a, GameObject b) => Begin(a, b, true);

        // The host: b stops overlapping / touching a.
        public static bool Exit(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            var found = contacts.Where(c => c.a == ca && c.b == cb).ToArray();
            contacts.RemoveAll(c => c.a == ca && c.b == cb);
            if (!Usable(ca) || !Usable(cb)) return false;
            bool collision = found.Length > 0 && found[0].collision;
            Send(ca, cb, collision ? "OnCollisionExit" : "OnTriggerExit", collision);
            return true;
        }

        internal static void Clear() => contacts.Clear();

        internal static void Step()
        {
            foreach (var rb in Engine.LiveComponents().OfType<Rigidbody>().ToArray())
                if (rb.gameObject.activeInHierarchy) rb.Step(Time.fixedDeltaTime);
            foreach (var (a, b, collision) in contacts.ToArray())
                if (!collision && Usable(a) && Usable(b)) Send(a, b, "OnTriggerStay", false);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.MaxValue);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (var c in Engine.LiveComponents().OfType<Collider>())
                if (Usable(c) && c.bounds.IntersectRay(ray, out float d) && d <= best)
                {
                    best = d;
                    // Only the collider is filled in, while Unity's RaycastHit also carries the
                    // point, normal and distance.
                    hit = new RaycastHit { collider = c };
                }
            return hit.collider != null;
        }
    }
}
