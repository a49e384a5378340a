/*
 * Spawns an impact prefab at the root object's position and rotation whenever an animation event
 * named GroundImpact fires. Activation subscribes to every MecanimAnimationEvents under the root,
 * including the root itself and inactive objects, and deactivation unsubscribes the same way. Each
 * spawn request carries an injector built over the owner's LocalServices locator.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Injection;
using UnityEngine;

namespace Game
{
    public class GroundImpactVisualisationService : LocalService
    {
        private const string GroundImpactEvent = "GroundImpact";

        /// <summary>
        /// Assigned through Unity serialization in the inspector, not by the constructor.
        /// </summary>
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

        public override void OnActivate()
        {
            foreach (var events in this.root.GetComponentsInChildren<MecanimAnimationEvents>(true))
            {
                events.AnimationEvent += this.OnAnimationEvent;
            }
        }

        public override void OnDeactivate()
        {
            foreach (var events in this.root.GetComponentsInChildren<MecanimAnimationEvents>(true))
            {
                events.AnimationEvent -= this.OnAnimationEvent;
            }
        }

        private void OnAnimationEvent(string eventName)
        {
            // Event names are compared exactly, so any other animation event is ignored.
            if (eventName == GroundImpactEvent)
            {
                // A new injector is made for each spawn, wrapping the owner's locator.
                var injector = new InterfaceInjector(this.owner.GetComponent<LocalServices>().Locator);
                this.spawnService.RequestSpawnEntity(this.impactPrefab, this.root.transform.position, this.root.transform.rotation, injector);
            }
        }
    }
}
