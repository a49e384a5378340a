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
        private IServiceLocator locator;
        private Animator animator;

        /// <summary>
        /// Gets the entity's Animator, or null when it has none.
        /// </summary>
        public Animator Animator
        {
            get
            {
                if (this.animator == null && this.locator != null)
                {
                    var root = this.locator.Get<Entity>().RootObject();
                    this.animator = root == null ? null : root.GetComponentInChildren<Animator>();
                }
                return this.animator;
            }
        }

        public void RegisterLocator(IServiceLocator locator)
        {
            this.locator = locator;
        }

        /// <summary>
        /// Sets a bool parameter of the entity's Animator, if it has one.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            var animator = this.Animator;
            if (animator != null)
            {
                animator.SetBool(name, value);
            }
        }
    }
}
