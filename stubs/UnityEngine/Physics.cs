// Stand-in for the Unity engine's physics: rigidbodies moved by their forces and velocity in the fixed step, colliders that
// hold their settings. Contact detection is the host's part (EngineHost.Contact); Physics.Raycast hits box colliders.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        // A kinematic body is moved by its transform: it reads no velocity.
        public Vector3 velocity { get { return isKinematic ? Vector3.zero : linearVelocity; } set { linearVelocity = value; } }
        Vector3 linearVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
        public bool useGravity = true, isKinematic, freezeRotation;
        Vector3 force, torque;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        static Vector3 Delta(Vector3 f, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Force: return f / mass;
                case ForceMode.Acceleration: return f;
                case ForceMode.Impulse: return f / mass / Time.fixedDeltaTime;
                default: return f / Time.fixedDeltaTime;
            }
        }
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) { force += Delta(f, mode, mass); }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
        public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(f), mode); }
        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }
        /// <summary>
        /// Torque is divided by the body's mass here, unlike Unity, which turns torque into angular
        /// change through the body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) { torque += Delta(t, mode, mass); }
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
        public void AddRelativeTorque(Vector3 t, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(t), mode); }
        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque(new Vector3(x, y, z), mode); }

        internal void Step(float dt)
        {
            if (isKinematic) { force = torque = Vector3.zero; return; }
            velocity += (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            transform.position += velocity * dt;
            if (freezeRotation) angularVelocity = Vector3.zero;
            else
            {
                angularVelocity += torque * dt;
                angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
                if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
                float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
                if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity.normalized) * transform.rotation;
            }
            force = torque = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        /// <summary>
        /// Rotation is ignored here: the bounds keep the unrotated scaled size, while Unity's
        /// bounds enclose the rotated box, so a turned box gets larger bounds there.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); } }
    }
    /// <summary>
    /// A sphere adds no bounds of its own, so it reads the base bounds from transform position and
    /// scale, not from center and radius as in Unity.
    /// </summary>
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
    public class CharacterJoint : Component { public Rigidbody connectedBody; }

    public class Collision
    {
        public readonly GameObject gameObject;
        public readonly Collider collider;
        public readonly Vector3 relativeVelocity;
        public Collision(GameObject other, Collider collider, Vector3 relativeVelocity)
        {
            gameObject = other; this.collider = collider; this.relativeVelocity = relativeVelocity;
        }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        // Hits the nearest enabled box collider's world bounds within maxDistance; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                Bounds b = box.bounds;
                float near = 0f, far = maxDistance;
                int face = -1;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    if (Mathf.Abs(d[axis]) < 1e-6f)
                    {
                        if (origin[axis] < b.min[axis] || origin[axis] > b.max[axis]) far = -1f;
                        continue;
                    }
                    float t1 = (b.min[axis] - origin[axis]) / d[axis], t2 = (b.max[axis] - origin[axis]) / d[axis];
                    if (Mathf.Min(t1, t2) > near) { near = Mathf.Min(t1, t2); face = axis; }
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (face < 0 || near > far || (hit.collider != null && near >= hit.distance)) continue;
                Vector3 normal = Vector3.zero;
                normal[face] = d[face] > 0f ? -1f : 1f;
                hit = new RaycastHit { point = origin + d * near, normal = normal, distance = near, collider = box };
            }
            return hit.collider != null;
        }
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(dt);
        }
    }
}
