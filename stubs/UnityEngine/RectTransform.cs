// Stand-in for Unity's RectTransform.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Plain fields here, where Unity's RectTransform exposes both anchors as properties.
        /// </summary>
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }
    }
}
