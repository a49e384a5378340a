// Stand-in for Unity's CanvasGroup.
namespace UnityEngine
{
    public sealed class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}
