using Fenralor.Utils.Services;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Holds the visual root of an entity: by default the GameObject of its LocalServices.
    /// </summary>
    public class GraphicService : LocalService, ILocatorInteractor
    {
        [SerializeField]
        private GameObject rootObject;

        /// <summary>
        /// Gets the visual root of the entity.
        /// </summary>
        public GameObject RootObject { get { return this.rootObject; } }

        /// <summary>
        /// Gets or sets whether the entity should be placed anew when it is spawned again.
        /// </summary>
        public bool MarkForReposition { get; set; }

        public void RegisterLocator(IServiceLocator locator)
        {
            if (this.rootObject == null)
            {
                this.rootObject = locator.Get<LocalServices>().gameObject;
            }
        }
    }
}
