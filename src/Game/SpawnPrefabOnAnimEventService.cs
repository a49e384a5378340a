using Fenralor.Utils.AI;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Spawns its prefab through SpawnService when one of the animation event receivers raises its event name.
    /// </summary>
    public class SpawnPrefabOnAnimEventService : LocalService
    {
        [SerializeField] private string eventName;
        [SerializeField] private GameObject prefab;

        private GameObject owner;
        private SpawnService spawnService;
        private MecanimAnimationEvents[] animationEvents;

        public SpawnPrefabOnAnimEventService(GameObject owner, SpawnService spawnService, MecanimAnimationEvents[] animationEvents)
        {
            this.owner = owner;
            this.spawnService = spawnService;
            this.animationEvents = animationEvents;
        }
    }
}
