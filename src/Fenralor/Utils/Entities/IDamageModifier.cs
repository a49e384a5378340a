namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// Interface for an object that is has the power to modify incoming damage between entities
    /// </summary>
    public interface IDamageModifier
    {
        /// <summary>
        /// Modify the incoming combat data.
        /// </summary>
        /// <param name="incoming">The combat data this modifier modifies</param>
        /// <returns>Modified combat data</returns>
        Game.CombatInfo Modify(Game.CombatInfo incoming);
    }
}
