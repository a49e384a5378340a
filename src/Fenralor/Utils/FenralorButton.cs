/*
 * Routes the UI Button's click to Submit, which calls the subscribed callbacks only while
 * IsInteractive is true; the flag starts true and is flipped by EnableInteraction and
 * DisableInteraction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenralor.Utils
{
    /// <summary>
    /// A button: a click of its UI Button submits it, calling the subscribed callbacks while it is interactive.
    /// </summary>
    public class FenralorButton : FenralorPrefabSettingBase, IInteractive
    {
        [SerializeField] private Button button;

        /// <summary>
        /// Starting from an empty delegate lets Submit invoke it with no null check when nobody has
        /// subscribed.
        /// </summary>
        private event OnClickCallback Submitted = delegate { };

        public bool IsInteractive { get; private set; } = true;

        protected void Awake()
        {
            if (this.button != null)
            {
                this.button.onClick.AddListener(this.Submit);
            }
        }

        protected void OnDestroy()
        {
            if (this.button != null)
            {
                // Removes the listener Awake added so the Button no longer calls into a destroyed
                // component.
                this.button.onClick.RemoveListener(this.Submit);
            }
        }

        public void SubscribeToSubmit(OnClickCallback callback)
        {
            this.Submitted += callback;
        }

        public void EnableInteraction()
        {
            this.IsInteractive = true;
        }

        public void DisableInteraction()
        {
            this.IsInteractive = false;
        }

        private void Submit()
        {
            if (this.IsInteractive)
            {
                this.Submitted();
            }
        }
    }
}
