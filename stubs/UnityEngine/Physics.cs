// Stand-in for UnityEngine's physics (Rigidbody, SphereCollider, BoxCollider, Collision,
// Physics): Unity's PhysX cannot run here. Plain physics, no more: each fixed step moves every
// active rigidbody (gravity when useGravity) and tests its sphere against every active box,
// axis-aligned. A trigger box gets OnTriggerEnter/OnTriggerExit; a solid box puts the sphere back
// outside, reflects the velocity along the face's normal and sends OnCollisionEnter/Exit. Each
// message goes to the scripts of both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Quaternion rotation;
        public bool useGravity = true;
        public float mass = 1f;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Only ForceMode.Impulse changes the velocity in this stub; Force, Acceleration and
            // VelocityChange are ignored, while Unity applies each of them.
            if (mode == ForceMode.Impulse)
                velocity += force * (1f / mass);
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        /// <summary>
        /// Only gameObject is filled in here; Unity's Collision also gives the contact points,
        /// impulse and relative velocity.
        /// </summary>
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static readonly HashSet<(SphereCollider, BoxCollider)> contacts = new HashSet<(SphereCollider, BoxCollider)>();

        private static bool IsLive(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        internal static void Simulate(float deltaTime)
        {
            contacts.RemoveWhere(pair => !IsLive(pair.Item1) || !IsLive(pair.Item2));
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                var sphere = body.GetComponent<SphereCollider>();
                // Short substeps, so a fast ball cannot pass through a thin box.
                int steps = sphere == null ? 1 : 1 + (int)(body.velocity.magnitude * deltaTime / (sphere.radius / 2));
                for (int i = 0; i < steps && body.gameObject.activeInHierarchy; i++)
                {
                    if (body.useGravity)
                        body.velocity += gravity * (deltaTime / steps);
                    body.position += body.velocity * (deltaTime / steps);
                    if (sphere != null)
                        foreach (var box in boxes)
                            if (IsLive(sphere) && IsLive(box))
                                Test(body, sphere, box);
                }
            }
        }

        private static void Test(Rigidbody body, SphereCollider sphere, BoxCollider box)
        {
            var center = sphere.transform.position + sphere.center;
            var min = box.transform.position + box.center - box.size * 0.5f;
            var max = min + box.size;
            var closest = new Vector3(Mathf.Clamp(center.x, min.x, max.x), Mathf.Clamp(center.y, min.y, max.y), Mathf.Clamp(center.z, min.z, max.z));
            bool touching = Vector3.Distance(center, closest) < sphere.radius;

            if (touching && !box.isTrigger)
            {
                var normal = center - closest;
                if (normal.magnitude < 1e-6f)
                    normal = InsideNormal(center, min, max);
                normal = normal * (1f / normal.magnitude);
                body.position += closest + normal * sphere.radius - center;
                float along = Vector3.Dot(body.velocity, normal);
                if (along < 0)
                    body.velocity -= normal * (2 * along);
            }

            var pair = (sphere, box);
            if (touching == contacts.Contains(pair))
                return;
            if (touching)
                contacts.Add(pair);
            else
                contacts.Remove(pair);

            if (box.isTrigger)
            {
                string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
                box.gameObject.SendMessage(message, sphere);
                sphere.gameObject.SendMessage(message, box);
            }
            else
            {
                string message = touching ? "OnCollisionEnter" : "OnCollisionExit";
                box.gameObject.SendMessage(message, new Collision { gameObject = sphere.gameObject });
                sphere.gameObject.SendMessage(message, new Collision { gameObject = box.gameObject });
            }
        }

        /// <summary>The normal of the face nearest to a center that is inside the box.</summary>
        private static Vector3 InsideNormal(Vector3 c, Vector3 min, Vector3 max)
        {
            var faces = new[]
            {
                (c.x - min.x, new Vector3(-1, 0, 0)), (max.x - c.x, new Vector3(1, 0, 0)),
                (c.y - min.y, new Vector3(0, -1, 0)), (max.y - c.y, new Vector3(0, 1, 0)),
                (c.z - min.z, new Vector3(0, 0, -1)), (max.z - c.z, new Vector3(0, 0, 1)),
            };
            return faces.OrderBy(f => f.Item1).First().Item2;
        }
    }
}
