// Stand-in for Unity's KeyCode (Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32,
    }
}
