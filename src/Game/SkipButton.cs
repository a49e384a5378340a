/*
 * Exposes a Skip flag that turns true once the player asks to skip. Space sets it at once. The
 * first touch or mouse release reveals a skip button, and submitting that button sets the flag.
 * Timescale updates from TimeManagerService hide the button and disable this component while
 * paused, then restore both on resume.
 */
using UnityEngine;
using Fenralor.Utils;
using Fenralor.Utils.Services;

namespace Game
{
    public class SkipButton : MonoBehaviour
    {
        [SerializeField]
        private UIElement button;

        private TimeManagerService timeManager;

        public bool Skip { get; private set; }

        /// <summary>
        /// Remembers that the button has been revealed, so resuming from pause shows it again.
        /// </summary>
        private bool showButton;

        void Awake()
        {
            this.timeManager = GlobalServiceLocator.Instance.Get<TimeManagerService>();
            this.timeManager.TimescaleUpdatedEvent += this.OnTimescaleUpdated;
        }
        void OnDestroy()
        {
            this.timeManager.TimescaleUpdatedEvent -= this.OnTimescaleUpdated;
        }
        void OnTimescaleUpdated(float timescale)
        {
            if (this.timeManager.Paused)
            {
                this.button.gameObject.SetActive(false);
                // Disabling the component stops Update, so no input is read while paused.
                this.enabled = false;
            }
            else
            {
                this.enabled = true;
                this.button.gameObject.SetActive(this.showButton);
            }
        }

        void Update()
        {
            if (this.Skip)
            {
                // Once Skip is set it stays true and no more input is checked.
                return;
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                this.Skip = true;
            }

            else if (!this.button.gameObject.activeInHierarchy)
            {
                // Runs only while the button is hidden. A touch or a left mouse release reveals
                // it, and because it then stays active this subscription happens once per reveal.
                if (Input.touches.Length > 0 || Input.GetMouseButtonUp(0))
                {
                    this.showButton = true;
                    this.button.gameObject.SetActive(true);
                    FenralorButton sb = this.button.Get<FenralorButton>();
                    sb.EnableInteraction();
                    sb.SubscribeToSubmit(()=>
                    {
                        this.Skip = true;
                    });
                }
            }
        }
    }
}
