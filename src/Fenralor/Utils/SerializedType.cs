using System;
using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// A type stored by its name, so that it can be serialized.
    /// </summary>
    [Serializable]
    public class SerializedType
    {
        [SerializeField]
        private string typeName;

        public SerializedType()
        {
        }

        public SerializedType(Type type)
        {
            this.typeName = type == null ? null : type.FullName;
        }

        public static implicit operator Type(SerializedType serializedType)
        {
            return serializedType == null ? null : Reflect.FindType(serializedType.typeName);
        }
    }
}
