/*
 * Decides whether a dying enemy drops a health pickup for a wounded player, and spawns it. Start
 * builds a filter of living player-tagged entities and listens for EntityDeathEvent. OnEnemyDied
 * checks each player's health, a cooldown and a random roll, then SpawnPickup places the prefab on
 * the NavMesh. The pickUpSpawned, previousPlayer and previousSpawnTime fields carry the cooldown
 * between deaths; OnPickedUp clears pickUpSpawned, and Stop undoes Start and clears that state.
 */
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;
using UnityEngine;
using Fenralor.Utils.AI;

namespace Game
{
    public class HealthPickupSpawnerService : BasicRunnableService
    {
        /// <summary>
        /// Players at or above this many health points never get a drop; the value also scales the
        /// chance formula in OnEnemyDied.
        /// </summary>
        private const int spawnWhenHealthIsLessThan = 6;
        private const float minimumDelayBetweenSpawns = 20f;
        /// <summary>
        /// Start value of the Lerp for the skip threshold in OnEnemyDied; the threshold falls from
        /// here toward 0 as health drops.
        /// </summary>
        private const float minimumChance = .5f;
        private const float maxChanceAtHealth = .2f;

        private const string playerTag = "Tags/Player";
		private const string enemyTag = "Tags/Antagonist";
		
        private EntityDatabase entityDatabase;
        private GlobalEvents globalEvents;
        private GameObject healthPickup;
        private const string healthPickupLocation = "Pickups/Pref_HealthPickup";
        private bool pickUpSpawned;
        private HealthPickup currentSpawnedPickup;
        private EntityFilter currentPlayer;
        private Entity previousPlayer;
        private float previousSpawnTime;

        public override void Start()
        {
            // The filter is created on each Start and released in Stop, so the two calls must
            // alternate.
            currentPlayer = entityDatabase.GetFilter(e => e.HasTag(playerTag) && e.IsAlive());
            globalEvents.Subscribe<EntityDeathEvent>(OnEnemyDied);

            // The prefab is loaded once and kept across Stop and Start cycles.
            if (healthPickup == null) {
                healthPickup = healthPickupLocation.Load<GameObject>();
            }
        }

        public override void Stop()
        {
            pickUpSpawned = false;

            if (currentSpawnedPickup != null) {
                currentSpawnedPickup.onHealthPickupEvent -= OnPickedUp;
                currentSpawnedPickup = null;
            }

            entityDatabase.UnsubscribeFilter(currentPlayer);
            currentPlayer = null;
            previousPlayer = null;
            previousSpawnTime = 0;
            globalEvents.Unsubscribe<EntityDeathEvent>(OnEnemyDied);
        }

        public HealthPickupSpawnerService(EntityDatabase entityDatabase, GlobalEvents globalEvents)
        {
            this.entityDatabase = entityDatabase;
            this.globalEvents = globalEvents;
        }

        void OnEnemyDied(EntityDeathEvent deathEvent) {
			Entity victim = deathEvent.Info.Victim();

			if (victim == null || !victim.HasTag(enemyTag)) {
                return;
            }
            // Normalising makes the drop offset below 5 units long whatever the hit strength, or
            // zero when the impact direction is zero.
            var impactDirection = deathEvent.Info.ImpactDirection().normalized;

            // Each living player is checked separately, so one death can spawn a pickup for each
            // wounded player.
            foreach (var player in currentPlayer) {
                // No healing if player health is above our saturation limit
                if (player.HealthService().HealthPoints >= spawnWhenHealthIsLessThan) {
                    continue;
                }
 
                // Enemies do a lot of damage - we should not try and spawn health drops
                // every time an enemy dies. By definition - we do not need a health pickup
                // - but the chance of spawning needs to lessen with the greater the player health.
                // greatest possibility of health restore is where player is on low health
                // and no pickup has just been spawned.
                var pickUpAvailable = (pickUpSpawned
					&& (player == previousPlayer
					&& (Time.time - minimumDelayBetweenSpawns) <= previousSpawnTime));

				// Skips when a spawned pickup is still uncollected, it was for this same player,
				// and it spawned within the last 20 seconds; for example, with a spawn at time
				// 100, a death at 115 is skipped but one at 121 is not.
				if (pickUpAvailable) {
					continue;
				}

				// The death is skipped when the roll is at or below Lerp(0.5, 0, Clamp01((6 - hp +
				// 0.2) / 6)). At 5 health the term is 0.2 and the threshold 0.4, about a 60% drop
				// chance. At 1 health the term is about 0.87 and the threshold about 0.07, about a
				// 93% chance.
				var spawnChance = Random.value;
                if (spawnChance <= Mathf.Lerp(minimumChance, 0, Mathf.Clamp01((spawnWhenHealthIsLessThan - player.HealthService().HealthPoints + maxChanceAtHealth) / spawnWhenHealthIsLessThan))) {
					continue;
				}

				// The pickup starts at the event's LocationInfo position and is animated out to a
				// point 5 units along the impact direction.
				var location = deathEvent.Info.Get<LocationInfo>();
                SpawnPickup(location.Location + (impactDirection * 5), location.Location);
				// Recorded for the same-player cooldown check on later enemy deaths.
				previousPlayer = player;
            }
        }

		/// <summary>
		/// Snaps the target to walkable NavMesh within 4 units; with no hit it clears pickUpSpawned
		/// and spawns nothing. On success it instantiates the prefab at startLocation, listens for
		/// its pickup, and passes the sampled point to HealthPickupAnimator to move it there.
		/// </summary>
		void SpawnPickup(Vector3 location, Vector3 startLocation) {
			Vector3 spawnPosition; 
			NavMeshHit hit;

            // The area mask keeps only the Walkable area bit, so other NavMesh areas are ignored.
            if (NavMesh.SamplePosition(location, out hit, 4f, 1 <<  NavMesh.GetAreaFromName("Walkable")))
            {
                spawnPosition = hit.position;
            } else {
                pickUpSpawned = false;
                return;
            }
			
			var item = UnityEngine.Object.Instantiate(healthPickup, startLocation, Quaternion.identity) as GameObject;
            currentSpawnedPickup = item.GetComponent<HealthPickup>();
            // Only the latest pickup is held, and Stop unsubscribes only from that one.
            currentSpawnedPickup.onHealthPickupEvent += OnPickedUp;
            item.GetComponent<HealthPickupAnimator>().Animate(spawnPosition);
			// Starts the 20-second cooldown window checked in OnEnemyDied.
			previousSpawnTime = Time.time;

			pickUpSpawned = true;
		}

        /// <summary>
        /// Collecting the pickup lifts the cooldown block however much time has passed.
        /// </summary>
        private void OnPickedUp(int healing) {
            pickUpSpawned = false;
        }
    }

    public class HealthPickupSpawnerServiceFactory : IServiceFactory<HealthPickupSpawnerService>
    {
        public HealthPickupSpawnerService Construct(IServiceLocator serviceLocator)
        {
            return new HealthPickupSpawnerService(serviceLocator.Get<EntityDatabase>(), serviceLocator.Get<GlobalEvents>());
        }
    }
}
