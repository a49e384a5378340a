// Stand-in for Unity's Touch.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }
}
