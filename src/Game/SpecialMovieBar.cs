/*
 * Godbar that shows the charge percentage of the first living entity carrying targetTag. It uses
 * an EntityDatabase filter that is created in Awake and released in OnDestroy.
 */
using Fenralor.Utils;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using UnityEngine;
using SLinq;

namespace Game
{
    public class SpecialMovieBar : Godbar
    {
        [SerializeField, WeakResource(typeof(EntityTag))] private string targetTag;

        EntityDatabase entityDatabase;
        EntityFilter filter;

        protected override float Progress
        {
            get
            {
                // Reads the charge of whichever living tagged entity the filter lists first.
                return this.filter.FirstOrDefault().ChargePercentage();
            }
        }

        void Awake()
        {
            GlobalServiceLocator globalServices = GlobalServiceLocator.Instance;
            this.entityDatabase = globalServices.Get<EntityDatabase>();
            this.filter = this.entityDatabase.GetFilter((e) => e.HasTag(this.targetTag) && e.IsAlive());
        }
        void OnDestroy()
        {
            this.entityDatabase.UnsubscribeFilter(this.filter);
        }
    }
}
