/*
 * An asset holding a camera pose and blend time; the rotation is stored as Euler angles and made
 * into a Quaternion on each read.
 */
using UnityEngine;

namespace Game
{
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
