/*
 * Tests check how entities get and share services. Each spawned entity acts as its own locator: it
 * builds each local service type once, serves global services and services looked up by full type
 * name, and drives activate, update and deactivate callbacks on its services as frames advance.
 * Other tests check that the interface injector gives each component the nearest locator, and that
 * the global locator keeps one instance per type until it is reset. Spawning, globals and frame
 * stepping come from the SceneTest base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Injection;
using Fenralor.Utils.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ServicesTests : SceneTest
    {
        /// <summary>
        /// Appends one entry per lifecycle callback, so a test can compare the exact order in which
        /// the entity drives its services.
        /// </summary>
        public class Recorder : LocalService, IUpdatable, ILateUpdatable
        {
            public readonly List<string> Calls = new List<string>();
            public override void OnActivate() { this.Calls.Add("activate"); }
            public override void OnDeactivate() { this.Calls.Add("deactivate"); }
            public void Update() { this.Calls.Add("update"); }
            public void LateUpdate() { this.Calls.Add("late"); }
        }

        /// <summary>
        /// Keeps whatever locator it is handed, so tests can check which locator reached a
        /// component.
        /// </summary>
        public class LocatorUser : MonoBehaviour, ILocatorInteractor
        {
            public IServiceLocator Locator;
            public void RegisterLocator(IServiceLocator locator) { this.Locator = locator; }
        }

        [Fact]
        public void FactoriesBuildEachEntitysServicesThroughItsLocator()
        {
            // The player gets an Animator so that AttackControl's input can be read back as an
            // animator bool below.
            var player = Spawn("Player", new ILocalService[] { Tagged("Tags/Player"), Health(10) }, typeof(Animator));
            var enemy = Spawn("Enemy", new ILocalService[] { Tagged("Tags/Antagonist"), Health(3) });
            var localTypes = new[]
            {
                typeof(AttackControl), typeof(DefenceControl), typeof(PlayerTargetAssistTargetProvider),
                typeof(DefendModifierService), typeof(GroundImpactVisualisationService), typeof(HitFXSpawnerService),
                typeof(LinearSpecialAttackCharger), typeof(PhysicsBumper), typeof(PlayerSpecialAttackService),
                typeof(SpawnPrefabOnAnimEventService), typeof(ScoreBasedSpecialAttackCharger),
            };
            // For each type, the player's locator returns an instance of exactly that type,
            // returns the same instance when asked again, and the enemy's locator returns a
            // different one: one instance per entity per type.
            foreach (var type in localTypes)
            {
                var service = player.Locator.Get(type);
                Assert.IsType(type, service);
                Assert.Same(service, player.Locator.Get(type));
                Assert.NotSame(service, enemy.Locator.Get(type));
            }
            player.Locator.Get<AttackControl>().SetInput(AttackInput.Attack_Heavy);
            Assert.True(player.GetComponent<Animator>().GetBool("input_attack_heavy"));

            // A global service requested through an entity's locator is the shared global
            // instance. The next line shows that lookup also works with a full type name string.
            Assert.Same(Global<RespawnMonitoringService>(), player.Locator.Get<RespawnMonitoringService>());
            Assert.IsType<HealthPickupSpawnerService>(enemy.Locator.Get(typeof(HealthPickupSpawnerService).FullName));
            // Both spawned entities are registered. Names are sorted so registration order does
            // not matter.
            Assert.Equal(new[] { "Enemy", "Player" }, Global<EntityDatabase>().GetFilter(e => true).Select(e => e.RootObject().name).OrderBy(n => n));
        }

        [Fact]
        public void LocalServicesActivateUpdateAndDeactivateTheEntitysServices()
        {
            var configured = new Recorder();
            var entity = Spawn("Entity", new ILocalService[] { configured, Health(4) });
            // A service instance passed at spawn is the one the locator returns; no new instance
            // is built.
            Assert.Same(configured, entity.Locator.Get<Recorder>());
            Assert.Equal(4, entity.Locator.Get<HealthService>().HealthPointsMax);
            Step();
            var later = entity.Locator.Get<AttackControl>();
            later.SetInput(AttackInput.Attack_Normal);
            Step();
            // Each Step adds one "update" and one "late" after the single "activate", so two Steps
            // give two pairs. The AttackControl fetched after the first Step reads None again
            // after one more frame.
            Assert.Equal(new[] { "activate", "update", "late", "update", "late" }, configured.Calls);
            Assert.Equal(AttackInput.None, later.Input);

            // Unity destroys objects at the end of the frame, so the Step is needed before
            // "deactivate" appears.
            UnityEngine.Object.Destroy(entity.gameObject);
            Step();
            Assert.Equal("deactivate", configured.Calls.Last());
            Assert.Empty(Global<EntityDatabase>().GetFilter(e => true));
            // The locator object is still usable after its GameObject is gone, and its Entity
            // reports not alive.
            Assert.False(entity.Locator.Get<Entity>().IsAlive());
        }

        [Fact]
        public void InjectorHandsEntityComponentsTheirOwnLocatorAndOthersItsOwn()
        {
            var root = new GameObject("Root");
            var hud = root.AddComponent<LocatorUser>();
            var entity = Spawn("Entity", new ILocalService[0], typeof(LocatorUser));
            entity.transform.parent = root.transform;
            var entityUser = entity.GetComponent<LocatorUser>();
            // The entity itself is the locator handed to its own components at spawn.
            Assert.Same(entity, entityUser.Locator);
            // Cleared so the assertion after injection proves the injector set it again.
            entityUser.Locator = null;

            // Injecting from the root gives the root's component the global locator, while the
            // component under the entity gets the entity's locator back.
            new InterfaceInjector(GlobalServiceLocator.Instance).Inject(root);
            Assert.Same(GlobalServiceLocator.Instance, hud.Locator);
            Assert.Same(entity, entityUser.Locator);
        }

        [Fact]
        public void GlobalLocatorServesOneInstancePerTypeUntilReset()
        {
            var locator = GlobalServiceLocator.Instance;
            var events = new GlobalEvents();
            // TrySet succeeds only while no instance of that type is held. The second call fails
            // and the first instance stays.
            Assert.True(locator.TrySet(events));
            Assert.False(locator.TrySet(new GlobalEvents()));
            Assert.Same(events, locator.Get("Fenralor.Utils.GlobalEvents"));

            var coroutines = locator.Get<CoroutineService>();
            Assert.True(coroutines.gameObject.activeInHierarchy);
            // After Reset and one frame, a new GlobalEvents is served and the old coroutine object
            // is destroyed, which Unity's overloaded bool conversion reports as false.
            locator.Reset();
            Step();
            Assert.NotSame(events, locator.Get<GlobalEvents>());
            Assert.False(coroutines);
        }
    }
}
