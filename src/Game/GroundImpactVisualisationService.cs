using Fenralor.Utils.AI;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Spawns its prefab through SpawnService where the entity hits the ground.
    /// </summary>
    public class GroundImpactVisualisationService : LocalService
    {
        [SerializeField] private GameObject impactPrefab;

        private GameObject root;
        private GameObject owner;
        private SpawnService spawnService;

        public GroundImpactVisualisationService(GameObject root, GameObject owner, SpawnService spawnService)
        {
            this.root = root;
            this.owner = owner;
            this.spawnService = spawnService;
        }
    }
}
