/*
 * Passes when the presence of a target from the configured provider matches shouldHaveTarget, so
 * one rule covers both having a target and having none. The provider is resolved by the serialized
 * type name and is read fresh on each check.
 */
using Fenralor.Utils;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils.AI;
using Fenralor.Utils.Serialization;
using Serializable = UnityEngine.SerializeField;

namespace Game
{
    public class HasTargetEntityRule : Rule, ILocatorInteractor
    {
        [Serializable]
        [TypeTag(typeof(Fenralor.Utils.Entities.ITargetProvider))]
        private string targetProviderType;
        private Fenralor.Utils.Entities.ITargetProvider targetProvider;

        [Serializable]
        private bool shouldHaveTarget = true;

        public override bool Valid
        {
            get
            {
                // With shouldHaveTarget false, a null target makes this true.
                return shouldHaveTarget == (targetProvider.TargetEntity != null);
            }
        }

        public override string DisplayName => $"Has {(shouldHaveTarget ? "a " : "no ")}Target Entity";


        public void RegisterLocator(IServiceLocator locator)
        {
            targetProvider = locator.Get(targetProviderType) as ITargetProvider;
        }
    }
}
