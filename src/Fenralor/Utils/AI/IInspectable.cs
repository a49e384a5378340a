using System;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Interface containing methods to support the inspector. Should only be used by the AI service.
    /// </summary>
    public interface IInspectable
    {
        /// <summary>
        /// The type of the expected data.
        /// </summary>
        /// <value>The type of the data.</value>
        Type DataType { get; }

        /// <summary>
        /// The identifier of this instance. There is no reason to set this property. Only to get its value.
        /// </summary>
        string Identifier { get; set; }
    }
}
