/*
 * Godbar that shows the health percentage of the first living entity carrying targetTag. It finds
 * that entity through an EntityDatabase filter, which is created in Awake and released in
 * OnDestroy.
 */
using Fenralor.Utils;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using System.Linq;
using UnityEngine;

namespace Game
{
    public class Healthbar : Godbar
    {
        [SerializeField, WeakResource(typeof(EntityTag))] private string targetTag;

        private EntityDatabase entityDatabase;
        private EntityFilter filter;

        protected override float Progress
        {
            get
            {
                // The filter's predicate admits only living entities with the tag, so the bar
                // follows whichever such entity the filter lists first.
                return this.filter.FirstOrDefault().HealthPercentage();
            }
        }

        private void Awake()
        {
            GlobalServiceLocator globalServices = GlobalServiceLocator.Instance;
            this.entityDatabase = globalServices.Get<EntityDatabase>();
            this.filter = this.entityDatabase.GetFilter((e) => e.HasTag(this.targetTag) && e.IsAlive());
        }
        private void OnDestroy()
        {
            // Releases the filter created in Awake so the database stops maintaining it after this
            // bar is destroyed.
            this.entityDatabase.UnsubscribeFilter(this.filter);
        }
    }
}
