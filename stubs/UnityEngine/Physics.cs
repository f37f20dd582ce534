// Stand-in for the Unity engine's physics (UnityEngine): colliders, Rigidbody as plain state, Physics.OverlapSphere over the scene's colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Collider : Component
    {
        public bool enabled = true;
        // How far the collider's surface reaches from its transform's position (0: a point).
        internal virtual float Reach => 0;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Reach => radius;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        // A force changes the velocity of a body of mass 1 as one physics step (Unity's default 0.02 s) would; nothing moves.
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? f * 0.02f : f;
        }
        // Away from the point (lifted by upwardsModifier below it), fading to nothing at the radius.
        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - (position - Vector3.up * upwardsModifier);
            float dist = d.magnitude;
            if (radius > 0 && dist > radius) return;
            AddForce(d.normalized * force * (radius > 0 ? 1 - dist / radius : 1), mode);
        }
    }

    public static class Physics
    {
        // The enabled colliders of the active objects on the mask's layers that the sphere reaches.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~(1 << 2))
        {
            List<Collider> hits = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0
                    && Vector3.Distance(c.transform.position, position) <= radius + c.Reach)
                    hits.Add(c);
            return hits.ToArray();
        }
    }
}
