using System;

namespace Fenralor.Utils.Serialization
{
    /// <summary>
    /// Tags a type-name field with the base type of the types it may name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TypeTagAttribute : Attribute
    {
        public TypeTagAttribute(Type type)
        {
            this.Type = type;
        }

        public Type Type { get; private set; }
    }
}
