// Stand-in for Unity's AI.NavMesh (here in UnityEngine): one flat walkable ground at y = 0.
namespace UnityEngine
{
    public static class NavMesh
    {
        // The ground point below/above source, if within maxDistance and the mask has Walkable (area 0).
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            float d = Mathf.Abs(sourcePosition.y);
            bool ok = d <= maxDistance && (areaMask & 1) != 0;
            hit = ok ? new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) } : default;
            return ok;
        }

        // True, with the crossing point, when the segment crosses the ground.
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            float a = sourcePosition.y, b = targetPosition.y;
            bool ok = a != b && a * b <= 0f;
            var at = ok ? Vector3.Lerp(sourcePosition, targetPosition, a / (a - b)) : default;
            at.y = 0f;
            hit = ok ? new NavMeshHit { position = at } : default;
            return ok;
        }

        public static int GetAreaFromName(string areaName) => System.Array.IndexOf(new[] { "Walkable", "Not Walkable", "Jump" }, areaName);
    }
}
