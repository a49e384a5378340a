// Stand-in for Unity's Rigidbody: flags only; no physics.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }
}
