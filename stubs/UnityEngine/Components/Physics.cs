// Stand-in of Unity's engine: colliders and 2D bodies. There is no physics: they keep what is set on them.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public sealed class Rigidbody2D : Component
    {
        public bool simulated { get; set; } = true;
        internal Vector2 velocity;
        internal float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }
}
