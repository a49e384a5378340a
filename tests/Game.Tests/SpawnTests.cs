/*
 * Tests cover spawning through SpawnService, health pickups dropped by dying enemies, camera
 * placement and blending, and services that instantiate FX prefabs. Every prefab built by Prefab
 * carries a Probe, which adds itself to a static list in Awake. Tests therefore see each spawned
 * instance in creation order, along with the locator it received. The constructor clears that list
 * and seeds Random with 0, so each test starts from the same state and random choices repeat
 * between runs.
 */
using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils.AI;
using Fenralor.Utils.Injection;
using Fenralor.Utils.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpawnTests : SceneTest
    {
        /// <summary>
        /// Records every instance at Awake and keeps the locator it is given, so tests can count
        /// spawns and check injection.
        /// </summary>
        private class Probe : MonoBehaviour, ILocatorInteractor
        {
            public static readonly List<Probe> All = new List<Probe>();
            public IServiceLocator Locator;

            private void Awake()
            {
                All.Add(this);
            }

            public void RegisterLocator(IServiceLocator locator)
            {
                this.Locator = locator;
            }
        }

        public SpawnTests()
        {
            Probe.All.Clear();
            // A fixed seed makes random choices in pickup spawning repeat from run to run.
            Random.InitState(0);
        }

        private static GameObject Prefab(string name)
        {
            var prefab = Host.CreatePrefab(name);
            prefab.AddComponent<Probe>();
            return prefab;
        }

        /// <summary>
        /// Sets a named field on the service and returns the same service, so it can be used inside
        /// array initializers.
        /// </summary>
        private static T With<T>(T service, string field, object value)
        {
            Host.SetField(service, field, value);
            return service;
        }

        /// <summary>
        /// Spawns a player with 10 maximum health, puts it at x = 5, and harms it down to points.
        /// For example, Player(2) applies Harm(8).
        /// </summary>
        private static HealthService Player(int points)
        {
            var player = Spawn("Player", new ILocalService[] { Tagged("Tags/Player"), Health(10) });
            player.transform.position = new Vector3(5f, 0f, 0f);
            var health = player.Locator.Get<HealthService>();
            health.Harm(10 - points);
            return health;
        }

        /// <summary>
        /// Spawns a 1-point enemy at (x, y) and hits it once for 1 damage, which empties its
        /// health.
        /// </summary>
        private static void Kill(float x, float y = 0f)
        {
            var enemy = Spawn("Enemy", new ILocalService[] { Tagged("Tags/Antagonist"), Health(1) });
            enemy.transform.position = new Vector3(x, y, 0f);
            enemy.Locator.Get<CombatHandlingService>().ReceiveHit(new CombatInfo(new DamageInfo(1), new HitPropertiesInfo(Vector3.right, false, false, false)));
        }

        [Fact]
        public void AnEnemysDeathDropsAPickupThatFliesToTheLowPlayerAndHeals()
        {
            var health = Player(2);
            // Shortens the pickup animation. After 45 steps the player still has 2 points; 35
            // steps later the pickup has healed 2 points, to 4. A second kill heals to 6 within 80
            // steps.
            Resources.Load<GameObject>("Pickups/Pref_HealthPickup").GetComponent<Animation>().clip.length = 0.5f;
            Request(typeof(HealthPickupSpawnerService));
            Kill(0f);
            Step(45);
            Assert.Equal(2, health.HealthPoints);
            Step(35);
            Assert.Equal(4, health.HealthPoints);
            Kill(0f);
            Step(80);
            Assert.Equal(6, health.HealthPoints);
        }

        /// <summary>
        /// The cases are: 6 points is the health limit; a kill at x = 50 drops an earlier pickup,
        /// so the next one falls within the spacing; and a kill at height 10 has no walkable spot.
        /// In each case health must stay unchanged.
        /// </summary>
        [Theory]
        [InlineData(6, 0f, false)]
        [InlineData(2, 0f, true)]
        [InlineData(2, 10f, false)]
        public void NoPickupAtTheHealthLimitWithinTheSpacingOrWithoutAWalkableSpot(int points, float height, bool earlierPickup)
        {
            var health = Player(points);
            Request(typeof(HealthPickupSpawnerService));
            if (earlierPickup)
            {
                Kill(50f);
            }
            Kill(0f, height);
            Step(80);
            Assert.Equal(points, health.HealthPoints);
        }

        [Fact]
        public void SpawnServiceSpawnsReusesAndRepositionsThePlayerPlacesTheCameraAndInjects()
        {
            var spawn = Global<SpawnService>();
            var injector = new InterfaceInjector(GlobalServiceLocator.Instance);
            var playerPrefab = Host.CreatePrefab("Player");
            playerPrefab.AddComponent<LocalServices>();
            var player = spawn.RequestSpawnPlayer(playerPrefab, Vector3.one, Quaternion.identity, injector);
            // A repeat request returns the same player and leaves it at its first position. Only
            // after MarkForReposition does the next request move it to (0, 0, 0).
            Assert.Same(player, spawn.RequestSpawnPlayer(playerPrefab, Vector3.zero, Quaternion.identity, injector));
            Assert.Equal(Vector3.one, player.transform.position);
            spawn.LatestPlayerEntity.Services.Get<GraphicService>().MarkForReposition = true;
            spawn.RequestSpawnPlayer(playerPrefab, Vector3.zero, Quaternion.identity, injector);
            Assert.Equal(Vector3.zero, player.transform.position);

            var cameraPrefab = Host.CreatePrefab("Camera");
            cameraPrefab.AddComponent<LocalServices>();
            var near = Configure(ScriptableObject.CreateInstance<CameraConfiguration>(), "{'position':{'z':2}}");
            var far = Configure(ScriptableObject.CreateInstance<CameraConfiguration>(), "{'position':{'z':6},'eulerAngles':{'y':90},'blendTime':1}");
            // The first camera request places the camera at once at the near z of 2.
            var camera = spawn.RequestSpawnCamera(cameraPrefab, near, false, injector);
            Assert.Equal(new Vector3(0f, 0f, 2f), camera.transform.position);
            spawn.RequestSpawnCamera(cameraPrefab, far, false, injector);
            Step(2, 0.25f);
            // The far configuration has blendTime 1, so after these steps the camera is partway,
            // at z = 4 between 2 and 6. Repeating the request, then stepping the same amount, ends
            // at z = 6 with the 90° yaw, so forward is +x.
            Assert.Equal(new Vector3(0f, 0f, 4f), camera.transform.position);
            spawn.RequestSpawnCamera(cameraPrefab, far, false, injector);
            Step(2, 0.25f);
            Assert.Equal(new Vector3(0f, 0f, 6f), camera.transform.position);
            Assert.True(camera.transform.forward == Vector3.right);
            // Passing true places the camera at the near configuration at once, without blending.
            spawn.RequestSpawnCamera(cameraPrefab, near, true, injector);
            Assert.Equal(new Vector3(0f, 0f, 2f), camera.transform.position);
            spawn.RequestSpawnCamera(cameraPrefab, null, false, injector);
            spawn.RequestSpawnCamera(cameraPrefab, near, false, injector);
            spawn.RequestSpawnCamera(cameraPrefab, null, true, injector);
            Step(2, 0.25f);
            // Requests with a null configuration leave the camera at the near placement.
            Assert.Equal(new Vector3(0f, 0f, 2f), camera.transform.position);

            var fx = spawn.RequestSpawnEntity(Prefab("FX"), Vector3.one, Quaternion.identity, injector);
            Assert.Equal(Vector3.one, fx.transform.position);
            // An entity spawned this way gets the global locator in its Probe, and only one Probe
            // exists.
            Assert.Same(GlobalServiceLocator.Instance, Probe.All.Single().Locator);
        }

        [Fact]
        public void FXServicesSpawnTheirPrefabsOnTheirEventsAndTheBumperIsAKinematicCapsule()
        {
            var entity = Spawn("Enemy", new ILocalService[]
            {
                Health(10),
                With(new HitFXSpawnerService(null, null, null, null), "hitFXPrefab", Prefab("Hit")),
                With(new GroundImpactVisualisationService(null, null, null), "impactPrefab", Prefab("Impact")),
                Configure(With(new SpawnPrefabOnAnimEventService(null, null, null), "prefab", Prefab("Step")), "{'eventName':'Step'}"),
                Configure(new PhysicsBumper(null), "{'layerName':'Bumper','radius':0.4,'height':1.5}"),
            }, typeof(MecanimAnimationEvents));
            entity.transform.position = Vector3.one;
            var events = entity.GetComponent<MecanimAnimationEvents>();
            // "Other" spawns nothing. The hit spawns Hit at the hit location (up), while
            // GroundImpact and Step spawn at the entity's position (one). Every spawned Probe gets
            // the entity's locator.
            events.OnAnimationEvent("Other");
            entity.Locator.Get<CombatHandlingService>().ReceiveHit(new CombatInfo(new DamageInfo(1), new LocationInfo(Vector3.up)));
            events.OnAnimationEvent("GroundImpact");
            events.OnAnimationEvent("Step");
            Assert.Equal(new[] { "Hit(Clone)", "Impact(Clone)", "Step(Clone)" }, Probe.All.Select(p => p.name));
            Assert.Equal(new[] { Vector3.up, Vector3.one, Vector3.one }, Probe.All.Select(p => p.transform.position));
            Assert.All(Probe.All, p => Assert.Same(entity.Locator, p.Locator));

            // The bumper is the entity's first child: a capsule on the "Bumper" layer with the
            // configured height and a kinematic Rigidbody.
            var bumper = entity.transform.GetChild(0).gameObject;
            Assert.Equal(LayerMask.NameToLayer("Bumper"), bumper.layer);
            Assert.Equal(1.5f, bumper.GetComponent<CapsuleCollider>().height);
            Assert.True(bumper.GetComponent<Rigidbody>().isKinematic);
        }
    }
}
