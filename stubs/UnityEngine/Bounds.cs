// Stand-in for Unity's Bounds.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) => (this.center, this.size) = (center, size);
    }
}
