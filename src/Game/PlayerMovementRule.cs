/*
 * Polls the movement axes on every update and becomes valid once a timer has expired. The timer
 * starts at the first stick movement past a small threshold after activation. The flag stays set
 * after the stick returns to rest, until the next activation.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using Serializable = UnityEngine.SerializeField;
using Fenralor.Utils;
using UnityEngine;

namespace Game
{
    public class PlayerMovementRule : Rule, ILocatorInteractor, IUpdatable
    {
        private Timer timer;
        protected bool valid;

        private const float THRESHOLD = 0.075f;
        
        private GlobalInputService globalInputService;
        private InputMappingService inputMappingService;

        [Serializable] private float timeOut = 3;

        public override bool Valid
        {
            // valid guards the read, because the timer is null until movement is first seen.
            get { return valid && timer.expired; }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            valid = false;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
        }

        public void Update()
        {
            // An axis counts in either direction at a magnitude of 0.075 or more: 0.05 is ignored,
            // while 0.1 or -0.1 starts the timer.
            if (globalInputService.GetAxis(inputMappingService.GetCurrentMapping().HorizontalAxis) >=THRESHOLD ||
                globalInputService.GetAxis(inputMappingService.GetCurrentMapping().VerticalAxis) >= THRESHOLD)
            {
                if (!valid)
                    timer = new Timer(timeOut);
                valid = true;
            }
            // If the block above already set the flag, this one does not restart the timer.
            if (globalInputService.GetAxis(inputMappingService.GetCurrentMapping().HorizontalAxis) <= -THRESHOLD ||
                globalInputService.GetAxis(inputMappingService.GetCurrentMapping().VerticalAxis) <= -THRESHOLD)
            {
                if (!valid)
                    timer = new Timer(timeOut);
                valid = true;
            }
        }

        public void RegisterLocator(IServiceLocator locator)
        {
            globalInputService = locator.Get<GlobalInputService>();
         
            inputMappingService = locator.Get<InputMappingService>();
        }
    }
}
