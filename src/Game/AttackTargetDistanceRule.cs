/*
 * Passes while the configured target provider has a target whose horizontal distance from this
 * entity lies within the configured bounds. The provider is looked up by the serialized type name.
 * The as cast leaves it null when the resolved service is not an ITargetProvider.
 */
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Serialization;
using Fenralor.Utils.Services;
using Math = Fenralor.Utils.Math;
using Serializable = UnityEngine.SerializeField;

namespace Game
{
    public class AttackTargetDistanceRule : Rule, ILocatorInteractor
    {
        [Serializable]
        [TypeTag(typeof(Fenralor.Utils.Entities.ITargetProvider))]
        private string targetProviderType;

        [Serializable] 
        private float minDistance;
        [Serializable] 
        private float maxDistance = float.PositiveInfinity;

        private Fenralor.Utils.Entities.ITargetProvider targetProvider;
        private Fenralor.Utils.Entities.Entity myEntity;

        public override bool Valid
        {
            get
            {
                if (targetProvider.TargetEntity == null)
                    return false;
                
                float distance = (Math.FlattenY(myEntity.Position() - targetProvider.TargetEntity.Position())).magnitude;

                // The lower bound is exclusive and the upper inclusive: with bounds 2 and 5, a
                // target at 2 fails and one at 5 passes. The default maxDistance of infinity
                // removes the upper limit.
                return minDistance < distance && distance <= maxDistance;
            }
        }

        public override string DisplayName => $"Has a Target between {minDistance} and {maxDistance} m";

        public void RegisterLocator(IServiceLocator locator)
        {
            this.targetProvider = locator.Get(targetProviderType) as ITargetProvider;
            this.myEntity = locator.Get<Entity>();
        }

        public override void OnActivate()
        {
            base.OnActivate();
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
        }
    }
}
