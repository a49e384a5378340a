/*
 * Declares an AI event type that carries no data beyond its type.
 */
using Game;
using Fenralor.Utils.Entities;

namespace Fenralor.Utils.Combat
{
    public class TargetLostEvent : AIEvent
    {
        
    }
}
