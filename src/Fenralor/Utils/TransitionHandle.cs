/*
 * Tracks one named transition through three one-way flags (switch allowed, skipped, ended), each
 * set by its own method; setting a flag releases the handlers stored for it, and later calls of
 * that method return early.
 */
namespace Fenralor.Utils
{
    /// <summary>
    /// The handle of a running transition. Each of its events fires once; a handler added after its
    /// event has fired is called at once. Ending allows the switch first, if not yet allowed.
    /// </summary>
    public class TransitionHandle : ITransitionHandle
    {
        /// <summary>
        /// Handler lists waiting for their event; Fire empties a list as it calls it, so no stored
        /// handler runs twice.
        /// </summary>
        private System.Action ended;
        private System.Action skipped;
        private System.Action allowedToSwitch;

        public TransitionHandle(string name)
        {
            this.Name = name;
        }

        public event System.Action Ended
        {
            add { if (this.IsEnded) value(); else this.ended += value; }
            remove { this.ended -= value; }
        }

        public event System.Action Skipped
        {
            add { if (this.IsSkipped) value(); else this.skipped += value; }
            remove { this.skipped -= value; }
        }

        public event System.Action AllowedToSwitch
        {
            add { if (this.IsSwitchAllowed) value(); else this.allowedToSwitch += value; }
            remove { this.allowedToSwitch -= value; }
        }

        public string Name { get; private set; }

        public bool IsEnded { get; private set; }

        public bool IsSkipped { get; private set; }

        public bool IsSwitchAllowed { get; private set; }

        public bool BlockInteractivity { get { return false; } }

        public void AllowSwitch()
        {
            if (this.IsSwitchAllowed)
                return;

            this.IsSwitchAllowed = true;
            Fire(ref this.allowedToSwitch);
        }

        public void Skip()
        {
            // Skip does nothing after End, so a finished transition never reports being skipped;
            // End after Skip still runs.
            if (this.IsSkipped || this.IsEnded)
                return;

            this.IsSkipped = true;
            Fire(ref this.skipped);
        }

        /// <summary>
        /// Ends the transition.
        /// </summary>
        public void End()
        {
            if (this.IsEnded)
                return;

            // AllowSwitch runs before IsEnded is set, so AllowedToSwitch handlers run before Ended
            // handlers and still see IsEnded as false.
            this.AllowSwitch();
            this.IsEnded = true;
            Fire(ref this.ended);
        }

        private static void Fire(ref System.Action handlers)
        {
            // The field is nulled before the call, and the flag is already set, so a handler that
            // subscribes again during the call is run at once instead of being stored.
            var toCall = handlers;
            handlers = null;
            if (toCall != null)
                toCall();
        }
    }
}
