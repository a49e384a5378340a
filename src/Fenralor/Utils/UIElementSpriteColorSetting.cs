/*
 * Applies a Color given as setting data to the Graphic assigned in the inspector; SetData passes
 * it to SetColor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenralor.Utils
{
    /// <summary>
    /// Sets the color of its graphic.
    /// </summary>
    public class UIElementSpriteColorSetting : FenralorPrefabSettingBase<Color>
    {
        [SerializeField] private Graphic graphic;

        public void SetColor(Color color)
        {
            this.graphic.color = color;
        }

        public override void SetData(Color data)
        {
            this.SetColor(data);
        }
    }
}
