using Fenralor.Utils.Entities;

namespace Game
{
    public static class GameEntityExtensions
    {
        private const string playerTag = "Tags/Player";

        /// <summary>
        /// Gets a live view of the entities tagged as player, alive or not.
        /// </summary>
        public static EntityFilter PlayerFilter(this EntityDatabase entityDatabase)
        {
            return entityDatabase.GetAnyTagFilter(playerTag);
        }

        /// <summary>
        /// Gets the charge of the entity's special attack, 0 for no entity.
        /// </summary>
        public static float ChargePercentage(this Entity entity)
        {
            return entity == null ? 0f : entity.Services.Get<PlayerSpecialAttackService>().Charge;
        }
    }
}
