// Stand-in for Unity's RuntimePlatform (Unity's values).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        tvOS = 31,
    }
}
