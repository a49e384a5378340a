// Stand-in for Unity's Camera: settings only; nothing is rendered.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float depth;
        public int cullingMask = -1;
    }
}
