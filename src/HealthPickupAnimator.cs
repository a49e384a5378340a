/*
 * Moves the object from its current position to a target while the HealthPickup on it or its
 * children is disabled, then re-enables that pickup. Re-enabling runs HealthPickup.OnEnable again,
 * which rebuilds its player filter and restarts the spawn animation wait.
 */
using System.Collections;
using Fenralor.Utils;
using UnityEngine;

public class HealthPickupAnimator : MonoBehaviour
{
    public void Animate(Vector3 targetPos)
    {
        StartCoroutine(DoAnimate(targetPos));
    }

    private IEnumerator DoAnimate(Vector3 targetPos)
    {
        var startPos = transform.position;
        var pickup = gameObject.GetComponentInChildren<HealthPickup>();
        pickup.enabled = false;

        var t = new Timer(1f);
        while (t)
        {
            var newPos = Vector3.Lerp(startPos, targetPos, t.progress);
            transform.position = newPos;
            yield return null;
        }
        pickup.enabled = true;
    }
}
