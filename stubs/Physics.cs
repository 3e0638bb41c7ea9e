// Stand-in for the Unity engine's physics: sphere colliders, ray casts, bodies that move by their
// velocity, and trigger exits.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A sphere of radius around its object.
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force) { velocity += force * Engine.step; }
    }

    public class CharacterController : Component { }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        internal static HashSet<(Collider trigger, Collider other)> inside = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() { return Engine.Active().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList(); }

        // The nearest non-trigger collider on the ray within maxDistance whose layer is in layerMask;
        // by default every layer but 2 (Ignore Raycast).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~(1 << 2))
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            Vector3 d = direction * (1 / direction.magnitude);
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, d), miss = Vector3.Dot(toCentre, toCentre) - along * along;
                if (miss > c.radius * c.radius) continue;
                float t = along - (float)Math.Sqrt(c.radius * c.radius - miss);
                if (t >= 0 && t <= hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
            }
            return hitInfo.collider != null;
        }

        // Moves the bodies, then tells triggers of the body colliders that left them since the last frame.
        internal static void Step()
        {
            List<Collider> all = Colliders();
            foreach (Rigidbody body in Engine.Active().SelectMany(g => g.components.OfType<Rigidbody>()))
                body.transform.position += body.velocity * Time.deltaTime;
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
                foreach (Collider other in all.Where(c => c != trigger && c.GetComponent<Rigidbody>() != null))
                {
                    if ((other.transform.position - trigger.transform.position).magnitude < trigger.radius + other.radius)
                        now.Add((trigger, other));
                    else if (inside.Contains((trigger, other)))
                        foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToArray())
                            Engine.Send(b, "OnTriggerExit", other);
                }
            inside = now;
        }
    }
}
