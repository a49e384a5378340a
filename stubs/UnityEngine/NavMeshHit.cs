// Stand-in for Unity's AI.NavMeshHit (here in UnityEngine).
namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }
}
