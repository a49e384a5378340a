using UnityEngine;

namespace Game
{
    public class ImpactInfo
    {
        public ImpactInfo(Vector3 direction)
        {
            Direction = direction;
        }

        public Vector3 Direction { get; private set; }
    }
}
