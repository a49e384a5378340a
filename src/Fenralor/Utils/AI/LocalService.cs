using UnityEngine;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Base of the services that exist once per entity, held by the entity's LocalServices.
    /// </summary>
    public abstract class LocalService : ILocalService
    {
        public virtual void OnActivate()
        {
        }

        public virtual void OnDeactivate()
        {
        }

        /// <summary>
        /// Destroys a Unity object.
        /// </summary>
        protected static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
