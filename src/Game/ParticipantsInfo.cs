/*
 * Pairs the victim and the culprit of a combat event, both set once by the constructor.
 */
using Fenralor.Utils.Entities;

namespace Game
{
    public class ParticipantsInfo
    {
        public ParticipantsInfo(Entity victim, Entity culprit)
        {
            Victim = victim;
            Culprit = culprit;
        }

        public Entity Victim { get; private set; }
        public Entity Culprit { get; private set; }
    }
}
