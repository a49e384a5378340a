// Stand-in for Unity's CapsuleCollider: shape only; no physics.
namespace UnityEngine
{
    public sealed class CapsuleCollider : Component
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
    }
}
