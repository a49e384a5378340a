/*
 * Carries the damage points a hit deals, as a settable value.
 */
namespace Game
{
    public class DamageInfo
    {
        public DamageInfo(int damagePoints)
        {
            DamagePoints = damagePoints;
        }

        public int DamagePoints { get; set; }
    }
}
