/*
 * Sets a layer on a GameObject and, by recursing over its Transform children, on every descendant,
 * inactive ones included.
 */
using UnityEngine;

namespace Game
{
    public static class GameObjectExtensions
    {
        public static void SetLayerRecursively(this GameObject gameObject, int layer)
        {
            gameObject.layer = layer;
            foreach (Transform child in gameObject.transform)
            {
                child.gameObject.SetLayerRecursively(layer);
            }
        }
    }
}
