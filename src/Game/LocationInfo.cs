/*
 * Holds a world position; the hit-effect spawner reads it to place effects.
 */
using UnityEngine;

namespace Game
{
    public class LocationInfo
    {
        public LocationInfo(Vector3 location)
        {
            Location = location;
        }

        public Vector3 Location { get; private set; }
    }
}
