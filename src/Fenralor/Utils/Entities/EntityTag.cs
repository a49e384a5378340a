using UnityEngine;

namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// The asset type of an entity tag; entities name their tags by the tag's resource path.
    /// </summary>
    public class EntityTag : ScriptableObject
    {
    }
}
