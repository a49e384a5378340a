// Stand-in for Unity's Touch.
namespace UnityEngine
{
    public struct Touch
    {
    }
}
