/*
 * Heals the player who comes within 2 units of this pickup once its spawn animation finishes, then
 * destroys itself. OnEnable builds a living-player filter and starts a coroutine that sets
 * readyToPickup when the child Animation's default clip has played through. Update then checks
 * distance and missing health each frame, and onHealthPickupEvent reports the healing so a spawner
 * can react.
 */
using Fenralor.Utils.Entities;
using Fenralor.Utils;
using Fenralor.Utils.Services;
using System.Collections;
using System.Linq;
using UnityEngine;

public class HealthPickup : MonoBehaviour {
    public delegate void HealthPickupEvent(int healing);
    public event HealthPickupEvent onHealthPickupEvent = delegate { };
    
    [WeakResource(typeof(EntityTag))]
    [SerializeField]
    private string playerTag;
    [SerializeField]
    private int healingPoints = 2;
    [SerializeField]
    private AudioAsset spawnedAudio;
    [SerializeField]
    private AudioAsset pickedUpAudio;

    private readonly float triggerDistance = 2;

    private EntityFilter playerFilter;
    private EntityDatabase entityDatabase;

    private bool readyToPickup = false;

    private Entity Player
    {
        get
        { return playerFilter == null ? null : playerFilter.FirstOrDefault(); }
    }

    private void OnEnable()
    {
        var globalServices = GlobalServiceLocator.Instance;
        entityDatabase = globalServices.Get<EntityDatabase>();
        playerFilter = entityDatabase.GetFilter(a => a.HasTag(playerTag) && a.IsAlive());

        AudioPlayer.Blast(spawnedAudio);
        // Started by name so that the string form of StopCoroutine in OnDisable can stop it.
        StartCoroutine("WaitForSpawnAnimation");
    }

	private void OnDisable() {
        entityDatabase.UnsubscribeFilter(playerFilter);
        StopCoroutine("WaitForSpawnAnimation");
    }

    private IEnumerator WaitForSpawnAnimation()
    {
        var anim = GetComponentInChildren<Animation>();
        var anis = anim[anim.clip.name];
        // ClampForever keeps the state playing on its last frame, so the loop ends when
        // normalizedTime reaches 1, not when IsPlaying turns false.
        anis.wrapMode = WrapMode.ClampForever;
        anis.enabled = true;
        anim.CrossFade(anim.clip.name, 0);
        while (anim.IsPlaying(anim.clip.name) && anis.normalizedTime < 1f)
        {
            yield return null;
        }
        readyToPickup = true;
    }

    void Update()
    {
        if (Player == null)
        {
            return;
        }

		if (!readyToPickup) {
			return;
		}

        var distSqr = (Player.Position() - transform.position).sqrMagnitude;
        // Compares squared distances: a player 1.5 units away gives 2.25, which is under 4, and is
        // healed only when below max health. A player at full health leaves the pickup in place.
        if (distSqr < (triggerDistance * triggerDistance) && Player.HealthService().HealthPoints < Player.HealthService().HealthPointsMax)
        {
            Player.HealthService().Heal(healingPoints);
            onHealthPickupEvent(healingPoints);
            Destroy(gameObject);
            AudioPlayer.Blast(pickedUpAudio);
        }

	}
}
