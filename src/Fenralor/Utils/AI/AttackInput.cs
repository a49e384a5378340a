namespace Fenralor.Utils.AI
{
    /// <summary>
    /// The attack an entity is asked to make.
    /// </summary>
    public enum AttackInput
    {
        None,
        Attack_Normal,
        Attack_Heavy,
        Attack_Special,
    }
}
