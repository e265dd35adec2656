/*
 * Stand-in for the Unity engine's physics: no simulation. Rigidbodies, colliders and wheel colliders
 * are data that the game sets and reads; the host sends the trigger messages. Rays are cast against
 * the colliders' boxes (a box collider's center and size as its prefab sets them, a unit box else).
 */
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public bool detectCollisions { get; set; } = true;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
            {
                return;
            }
            switch (mode)
            {
                // Impulse and the default Force mode add the force as if the mass were 1, because
                // this stub has no mass, unlike Unity, which divides both by the rigidbody's mass;
                // so an impulse of (0, 5, 0) raises the velocity by exactly 5 here.
                case ForceMode.Impulse:
                    velocity += force;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
                case ForceMode.Acceleration:
                    velocity += force * Time.fixedDeltaTime;
                    break;
                default:
                    velocity += force * Time.fixedDeltaTime;
                    break;
            }
        }

        /// <summary>
        /// Both overloads do nothing in this stub, unlike Unity, which pushes the body away from
        /// the explosion position.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) { }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        /// <summary>
        /// isGrounded is settable here and nothing else changes it, unlike Unity, where it is
        /// read-only and the simulation reports it; the torques and steer angle move nothing in
        /// this stub.
        /// </summary>
        public bool isGrounded { get; set; }

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
    }

    /// <summary>The argument of OnCollisionEnter and friends (no physics: only a host that sends one makes one).</summary>
    public class Collision
    {
        /// <summary>A touch of that collider at those points, as the host reports it.</summary>
        public Collision(Collider collider, params ContactPoint[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts;
        }

        public Collider collider { get; }
        public ContactPoint[] contacts { get; }

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Collider collider { get; set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    /// <summary>No physics world: rays hit the nearest collider box in their way.</summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            Vector3 unit = direction.normalized;
            // Every enabled collider is a candidate whatever its layer, unlike Unity, whose
            // default raycast skips the Ignore Raycast layer.
            foreach (Collider collider in Engine.AllGameObjects(false).SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled))
            {
                float distance = Entry(collider, origin, unit);
                if (distance >= 0f && distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { collider = collider, point = origin + unit * distance };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.MaxValue);
        }

        /// <summary>How far along the ray it enters the collider's box, or -1 (a ray starting inside does not hit it).</summary>
        private static float Entry(Collider collider, Vector3 origin, Vector3 direction)
        {
            Vector3 center = Vector3.zero;
            Vector3 half = Vector3.one * 0.5f;
            if (collider is BoxCollider box)
            {
                center = box.center;
                half = box.size * 0.5f;
            }
            Transform transform = collider.transform;
            Vector3 localStart = transform.InverseTransformPoint(origin) - center;
            Vector3 localStep = transform.InverseTransformPoint(origin + direction) - center - localStart;
            float[] start = { localStart.x, localStart.y, localStart.z };
            float[] step = { localStep.x, localStep.y, localStep.z };
            float[] size = { half.x, half.y, half.z };
            float enter = 0f;
            float exit = float.MaxValue;
            bool inside = true;
            for (int axis = 0; axis < 3; axis++)
            {
                inside &= Mathf.Abs(start[axis]) <= size[axis];
                if (Mathf.Abs(step[axis]) < 1e-6f)
                {
                    if (Mathf.Abs(start[axis]) > size[axis])
                    {
                        return -1f;
                    }
                    continue;
                }
                float a = (-size[axis] - start[axis]) / step[axis];
                float b = (size[axis] - start[axis]) / step[axis];
                enter = Mathf.Max(enter, Mathf.Min(a, b));
                exit = Mathf.Min(exit, Mathf.Max(a, b));
            }
            return enter <= exit && !inside ? enter : -1f;
        }
    }
}
