using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Sets the parameters of the Animator under the entity's root.
    /// </summary>
    public class AnimatorService : LocalService, ILocatorInteractor
    {
        private Animator animator;

        public void RegisterLocator(IServiceLocator locator)
        {
            this.animator = locator.Get<Entity>().RootObject().GetComponentInChildren<Animator>();
        }

        /// <summary>
        /// Sets a bool parameter of the entity's Animator, if it has one.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            if (this.animator != null)
            {
                this.animator.SetBool(name, value);
            }
        }
    }
}
