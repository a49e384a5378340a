using System;

namespace Fenralor.Utils
{
    /// <summary>
    /// Interface to by-pass the type safeness by specifying the type of the desired object.
    /// </summary>
    public interface IFenralorPrefabSetting
	{
        /// <summary>
        /// The id of this instance.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// The type of the data to be set.
        /// </summary>
        /// <value>The type of the data.</value>
        Type DataType { get; }

        /// <summary>
        /// The method to be called for data propagation.
        /// </summary>
        /// <param name="data">The data of this object.</param>
        void SetData(object data);
	}
}
