using Fenralor.Utils.AI;

namespace Game
{
    /// <summary>
    /// A local service that fills the special attack: raises the charge to add (0..1).
    /// </summary>
    public interface ISpecialAttackCharger : ILocalService
    {
        event System.Action<float> OnValueIncreased;
    }
}
