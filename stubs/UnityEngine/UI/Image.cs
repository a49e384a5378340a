// Stand-in for Unity's UI.Image: no sprite.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }
}
