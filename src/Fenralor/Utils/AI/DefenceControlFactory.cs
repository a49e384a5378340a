/*
 * Builds a DefenceControl for the locator's Entity and hands it the first Animator under the
 * entity root; with no Animator the control gets null and skips animator writes.
 */
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;
using Fenralor.Utils.Entities;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    public class DefenceControlFactory : IServiceFactory<DefenceControl>
    {
        public DefenceControl Construct(IServiceLocator serviceLocator)
        {
            var entity = serviceLocator.Get<Entity>();
            var animator = entity.RootObject().GetComponentInChildren<Animator>();

            return new DefenceControl(animator);
        }
    }
}
