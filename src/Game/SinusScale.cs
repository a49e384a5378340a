/*
 * Makes its RectTransform pulse in scale for as long as the object lives, using a Start coroutine
 * that loops every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{

    public class SinusScale : MonoBehaviour
    {
        IEnumerator Start()
        {
            Transform transform = this.GetComponent<RectTransform>();
            while(true)
            {
                // Since sin stays within -1..1, the factor ranges from 1.0 to 1.25. Multiplying
                // time by 10 gives a period of 2π / 10, about 0.63 seconds.
                transform.localScale = Vector3.one * (1.0f + ((1.0f + Mathf.Sin(Time.time * 10.0f)) / 8.0f));
                yield return null;
            }
        }
    }
}
