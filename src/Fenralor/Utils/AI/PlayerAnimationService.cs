/*
 * Empty local service with no state or behaviour beyond what LocalService provides.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;

namespace Fenralor.Utils.AI
{
    public class PlayerAnimationService : LocalService
    {
        public PlayerAnimationService()
        {
        }
    }
}
