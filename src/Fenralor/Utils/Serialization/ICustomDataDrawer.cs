using System.Collections.Generic;

namespace Fenralor.Utils.Serialization
{
    /// <summary>
    /// Interface for custom data drawer component, makes it possible to draw additional attributes in the data inspector.
    /// </summary>
    public interface ICustomDataDrawer
    {
        /// <summary>
        /// Gets the list of tags this data drawer is responsible for drawing.
        /// </summary>
        /// <value>The tags.</value>
        IEnumerable<string> Tags { get; }

        /// <summary>
        /// Draw the specified entry.
        /// </summary>
        /// <param name="entry">Entry to draw.</param>
        bool Draw(DataEntry entry);
    }
}
