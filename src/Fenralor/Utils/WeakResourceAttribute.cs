using System;

namespace Fenralor.Utils
{
    /// <summary>
    /// Names the asset type that a resource path field refers to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class WeakResourceAttribute : Attribute
    {
        public WeakResourceAttribute(Type type)
        {
            this.Type = type;
        }

        public Type Type { get; private set; }
    }
}
