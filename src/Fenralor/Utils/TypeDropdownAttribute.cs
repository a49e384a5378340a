using System;

namespace Fenralor.Utils
{
    /// <summary>
    /// Names the base type whose subtypes a field may hold.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TypeDropdownAttribute : Attribute
    {
        public TypeDropdownAttribute(Type type)
        {
            this.Type = type;
        }

        public Type Type { get; private set; }
    }
}
