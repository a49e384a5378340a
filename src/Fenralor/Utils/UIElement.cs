using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// A piece of UI: gives access to the components (settings) under it.
    /// </summary>
    public class UIElement : MonoBehaviour
    {
        /// <summary>
        /// Gets the first component of type T under this element, inactive ones included.
        /// </summary>
        public T Get<T>() where T : Component
        {
            var found = this.GetComponentsInChildren<T>(true);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Gets the component of type T under this element whose setting Id is the id.
        /// </summary>
        public T Get<T>(string id) where T : Component
        {
            foreach (var component in this.GetComponentsInChildren<T>(true))
            {
                var setting = component as IFenralorPrefabSetting;
                if (setting != null && setting.Id == id)
                {
                    return component;
                }
            }
            return null;
        }
    }
}
