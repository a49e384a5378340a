/*
 * Extension helpers giving a filter for entities tagged as players, and an entity's special-attack
 * charge, with 0 for a null entity.
 */
using Fenralor.Utils.Entities;

namespace Game
{
    public static class GameEntityExtensions
    {
        private const string playerTag = "Tags/Player";

        public static EntityFilter PlayerFilter(this EntityDatabase entityDatabase)
        {
            return entityDatabase.GetAnyTagFilter(playerTag);
        }

        public static float ChargePercentage(this Entity entity)
        {
            return entity == null ? 0f : entity.Services.Get<PlayerSpecialAttackService>().Charge;
        }
    }
}
