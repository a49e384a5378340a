/*
 * Describes a hit: its direction and whether it stuns, interrupts or breaks a block, all set only
 * by the constructor.
 */
using UnityEngine;

namespace Game
{
    public class HitPropertiesInfo
    {
        public HitPropertiesInfo(Vector3 direction, bool stunning, bool interrupting, bool blockBreaking)
        {
            Direction = direction;
            Stunning = stunning;
            Interrupting = interrupting;
            BlockBreaking = blockBreaking;
        }

        public Vector3 Direction { get; private set; }
        public bool Stunning { get; private set; }
        public bool Interrupting { get; private set; }
        public bool BlockBreaking { get; private set; }
    }
}
