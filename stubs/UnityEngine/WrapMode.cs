// Stand-in for Unity's WrapMode.
namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        ClampForever = 8,
    }
}
