// Stand-in for Unity's UI.Graphic (a MonoBehaviour, so subclasses get messages).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
