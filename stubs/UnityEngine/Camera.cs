// Stand-in for Unity's Camera: settings only; nothing is rendered.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public float depth;
        public int cullingMask = -1;
    }
}
