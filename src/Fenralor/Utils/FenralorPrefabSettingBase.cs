using System;
using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// Base of the settings of a UI prefab, found by their Id.
    /// </summary>
    public abstract class FenralorPrefabSettingBase : MonoBehaviour, IFenralorPrefabSetting
    {
        [SerializeField] private string id;

        public string Id { get { return this.id; } }

        /// <summary>
        /// Gets the type of the data; null when the setting takes none.
        /// </summary>
        public virtual Type DataType { get { return null; } }

        /// <summary>
        /// Sets the data; ignored when the setting takes none.
        /// </summary>
        public virtual void SetData(object data)
        {
        }
    }
}
