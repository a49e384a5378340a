// Stand-in for Unity's WaitForEndOfFrame: the routine resumes after the frame's LateUpdate.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame
    {
    }
}
