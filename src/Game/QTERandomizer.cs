/*
 * Each time the object is enabled, moves the quick-time area to one of the listed RectTransforms
 * picked at random, copying that transform's local position and anchors.
 */
using Fenralor.Utils.Services;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class QTERandomizer : MonoBehaviour
    {
        [SerializeField]
        private GameObject QuickTimeArea;

        [SerializeField]
        private List<RectTransform> Positions;

        void OnEnable()
        {
            // The integer overload of Random.Range excludes its maximum, so rand is an index from
            // 0 to Count - 1.
            int rand = UnityEngine.Random.Range(0,Positions.Count);
            this.QuickTimeArea.GetComponent<RectTransform>().localPosition = this.Positions[rand].localPosition;
            this.QuickTimeArea.GetComponent<RectTransform>().anchorMin = this.Positions[rand].anchorMin;
            this.QuickTimeArea.GetComponent<RectTransform>().anchorMax = this.Positions[rand].anchorMax;
        }
    }
}
