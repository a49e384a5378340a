using System;

namespace Fenralor.Utils
{
    /// <summary>
    /// Base of the settings of a UI prefab that take data of type T.
    /// </summary>
    public abstract class FenralorPrefabSettingBase<T> : FenralorPrefabSettingBase
    {
        public override Type DataType { get { return typeof(T); } }

        /// <summary>
        /// Sets the data.
        /// </summary>
        public abstract void SetData(T data);

        public override void SetData(object data)
        {
            this.SetData((T)data);
        }
    }
}
