using UnityEngine;

namespace Game
{
    /// <summary>
    /// Where an OnRailsCamera looks from (an asset), and how long a blend to it takes.
    /// </summary>
    public class CameraConfiguration : ScriptableObject
    {
        [SerializeField] private Vector3 position;
        [SerializeField] private Vector3 eulerAngles;
        [SerializeField] private float blendTime = 1f;

        public Vector3 Position { get { return position; } }
        public Quaternion Rotation { get { return Quaternion.Euler(eulerAngles); } }
        public float BlendTime { get { return blendTime; } }
    }
}
