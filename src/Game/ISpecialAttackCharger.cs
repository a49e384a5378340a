/*
 * A local service raising an event with a float when the special-attack charge increases.
 */
using Fenralor.Utils.AI;

namespace Game
{
    public interface ISpecialAttackCharger : ILocalService
    {
        event System.Action<float> OnValueIncreased;
    }
}
