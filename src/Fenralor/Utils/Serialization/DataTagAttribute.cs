using System;

namespace Fenralor.Utils.Serialization
{
    /// <summary>
    /// Tags a field with how its data is meant, e.g. "normalized", "hidden" or "EntityTag".
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DataTagAttribute : Attribute
    {
        public DataTagAttribute(string tag)
        {
            this.Tag = tag;
        }

        public string Tag { get; private set; }
    }
}
