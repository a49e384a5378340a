/*
 * Spawns a configured prefab at the owner's position and rotation whenever one of the given
 * MecanimAnimationEvents components raises the configured event name. Activation and deactivation
 * subscribe and unsubscribe over the array passed to the constructor. Each spawn gets an injector
 * over the owner's LocalServices locator.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Injection;
using UnityEngine;

namespace Game
{
    public class SpawnPrefabOnAnimEventService : LocalService
    {
        /// <summary>
        /// Set in the inspector; compared by exact, case-sensitive string equality.
        /// </summary>
        [SerializeField] private string eventName;
        [SerializeField] private GameObject prefab;

        private GameObject owner;
        private SpawnService spawnService;
        /// <summary>
        /// Fixed at construction, so activation and deactivation touch the same components.
        /// </summary>
        private MecanimAnimationEvents[] animationEvents;

        public SpawnPrefabOnAnimEventService(GameObject owner, SpawnService spawnService, MecanimAnimationEvents[] animationEvents)
        {
            this.owner = owner;
            this.spawnService = spawnService;
            this.animationEvents = animationEvents;
        }

        public override void OnActivate()
        {
            foreach (var events in this.animationEvents)
            {
                events.AnimationEvent += this.OnAnimationEvent;
            }
        }

        public override void OnDeactivate()
        {
            foreach (var events in this.animationEvents)
            {
                events.AnimationEvent -= this.OnAnimationEvent;
            }
        }

        private void OnAnimationEvent(string eventName)
        {
            if (eventName == this.eventName)
            {
                var injector = new InterfaceInjector(this.owner.GetComponent<LocalServices>().Locator);
                this.spawnService.RequestSpawnEntity(this.prefab, this.owner.transform.position, this.owner.transform.rotation, injector);
            }
        }
    }
}
