using System;

namespace Fenralor.Utils.Serialization
{
    /// <summary>
    /// Marks a field that a data inspector shows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ExposeTagAttribute : Attribute
    {
    }
}
