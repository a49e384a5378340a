/*
 * Spawns a hit-effect prefab for each damage event the owner's combat handling reports while the
 * service is active. The effect is placed at the hit's LocationInfo with the root object's
 * rotation, and the spawn gets an injector over the owner's LocalServices locator.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Injection;
using UnityEngine;

namespace Game
{
    public class HitFXSpawnerService : LocalService
    {
        [SerializeField] private GameObject hitFXPrefab;

        private GameObject root;
        private GameObject owner;
        private SpawnService spawnService;
        private CombatHandlingService combatHandling;

        public HitFXSpawnerService(GameObject root, GameObject owner, SpawnService spawnService, CombatHandlingService combatHandling)
        {
            this.root = root;
            this.owner = owner;
            this.spawnService = spawnService;
            this.combatHandling = combatHandling;
        }

        public override void OnActivate()
        {
            this.combatHandling.DamageReceivedEvent += this.OnDamageReceived;
        }

        public override void OnDeactivate()
        {
            this.combatHandling.DamageReceivedEvent -= this.OnDamageReceived;
        }

        private void OnDamageReceived(CombatInfo info)
        {
            var injector = new InterfaceInjector(this.owner.GetComponent<LocalServices>().Locator);
            // IsHarming is not checked, so each damage event spawns one effect.
            this.spawnService.RequestSpawnEntity(this.hitFXPrefab, info.Get<LocationInfo>().Location, this.root.transform.rotation, injector);
        }
    }
}
