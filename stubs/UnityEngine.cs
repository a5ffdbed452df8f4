// Stand-in for the parts of the Unity engine's UnityEngine namespace that ElasticCollision calls.
// Unity is not rebuilt: no physics stepping or contact detection here, that is the host's part
// (example/).
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public float magnitude => (float)System.Math.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 0f ? this * (1f / magnitude) : zero;
        public void Normalize() => this = normalized;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public class GameObject { }

    public class Transform
    {
        public Vector3 position;
    }

    public class Component
    {
        public GameObject gameObject { get; } = new GameObject();
        public Transform transform { get; } = new Transform();
    }

    public class MonoBehaviour : Component { }

    public enum CollisionDetectionMode { Continuous }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public CollisionDetectionMode collisionDetectionMode;

        // Every body is taken to be the same unit shape, so the spin-up is torque / mass.
        public void AddTorque(Vector3 torque) => angularVelocity += torque * (1f / mass);
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }
}
