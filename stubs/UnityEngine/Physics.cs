// Stand-in for the Unity engine: bodies that fall and move by their velocity, and box colliders
// that all act as triggers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Unlike Unity's BoxCollider, this test compares world positions and sizes only and
        /// ignores rotation and scale; boxes that only meet at a face do not count as overlapping.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Mathf.Abs(d.x) * 2 < size.x + other.size.x
                && Mathf.Abs(d.y) * 2 < size.y + other.size.y
                && Mathf.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    public class Rigidbody : Component
    {
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1;
        Vector3 force;
        List<Collider> touching = new List<Collider>();

        // The force over the mass, for one step.
        public void AddForce(Vector3 force)
        {
            this.force += force;
        }

        internal override Component Clone()
        {
            Rigidbody clone = (Rigidbody)base.Clone();
            clone.touching = new List<Collider>();
            return clone;
        }

        // Moves each active body, then sends OnTriggerEnter to both sides of each new overlap.
        internal static void Step(float dt)
        {
            List<Collider> colliders = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject o in EngineHost.objects.ToArray())
            {
                if (!o.activeInHierarchy) continue;
                Collider collider = o.GetComponent<Collider>();
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (collider) colliders.Add(collider);
                if (body) bodies.Add(body);
            }
            foreach (Rigidbody body in bodies)
            {
                if (body.useGravity) body.velocity += gravity * dt;
                body.velocity += body.force / body.mass * dt;
                body.force = Vector3.zero;
                body.transform.position += body.velocity * dt;
            }
            foreach (Rigidbody body in bodies)
            {
                Collider own = body.GetComponent<Collider>();
                if (!own) continue;
                List<Collider> now = colliders.FindAll(c => c != own && c.Overlaps(own));
                foreach (Collider other in now)
                {
                    if (body.touching.Contains(other)) continue;
                    other.gameObject.SendMessage("OnTriggerEnter", own);
                    body.gameObject.SendMessage("OnTriggerEnter", other);
                }
                // Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay and
                // OnTriggerExit.
                body.touching = now;
            }
        }
    }
}
