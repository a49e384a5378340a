using UnityEngine;

namespace Game
{
    /// <summary>
    /// Where an OnRailsCamera looks from (an asset).
    /// </summary>
    public class CameraConfiguration : ScriptableObject
    {
        [SerializeField] private Vector3 position;
        [SerializeField] private Vector3 eulerAngles;
        [SerializeField] private float fieldOfView = 60f;
        [SerializeField] private float blendTime = 1f;

        public Vector3 Position { get { return position; } }
        public Vector3 EulerAngles { get { return eulerAngles; } }
        public float FieldOfView { get { return fieldOfView; } }
        public float BlendTime { get { return blendTime; } }
    }
}
