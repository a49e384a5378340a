/*
 * Hides a movement hint area as soon as the player pushes either movement axis past a small dead
 * zone in either direction. The input services arrive through RegisterLocator, which has to run
 * before the first Update reads them.
 */
using Fenralor.Utils.Services;
using UnityEngine;

namespace Game
{
    public class MovementChecker : MonoBehaviour, ILocatorInteractor
    {

        [SerializeField]
        private GameObject MovementArea;

        private GlobalInputService globalInputService;

        private InputMappingService inputMappingService;
        
        /// <summary>
        /// Axis values strictly between -0.02 and 0.02 count as no movement.
        /// </summary>
        private readonly float THRESHOLD = 0.02f;

        public void RegisterLocator(IServiceLocator locator)
        {
            this.globalInputService = locator.Get<GlobalInputService>();
            this.inputMappingService = locator.Get<InputMappingService>();
        }

        public void  Update()
        {
            // After the area is deactivated this check skips all polling until something else
            // reactivates it.
            if (MovementArea.activeSelf == true)
            {
                // Positive direction. For example, horizontal 0.5 or vertical 0.02 hides the area.
                if (globalInputService.GetAxis(inputMappingService.GetCurrentMapping().HorizontalAxis) >= THRESHOLD ||
                    globalInputService.GetAxis(inputMappingService.GetCurrentMapping().VerticalAxis) >= THRESHOLD)
                {
                    MovementArea.SetActive(false);
                }
                // Negative direction. For example, vertical -0.3 hides the area the same way.
                if (globalInputService.GetAxis(inputMappingService.GetCurrentMapping().HorizontalAxis) <= -THRESHOLD ||
                   globalInputService.GetAxis(inputMappingService.GetCurrentMapping().VerticalAxis) <= -THRESHOLD)
                {
                    MovementArea.SetActive(false);
                }
            }
        }
    }

}
