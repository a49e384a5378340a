/*
 * Base for per-entity input controls whose value lasts one frame. MarkForReset stores the next
 * frame number, and Update calls the subclass Reset only on that exact frame; for example, a
 * control marked on frame 10 resets in frame 11's Update.
 */
using Fenralor.Utils;
using Fenralor.Utils.AI;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    public abstract class EntityControl : LocalService, IUpdatable
    {
        protected EntityControl()
        {
            
        }

        private int resetFrame = -1;

        protected void MarkForReset() {
            this.resetFrame = Time.frameCount + 1;
        }

        public void Update() {
            if (Time.frameCount == this.resetFrame) {
                this.Reset();
            }
        }

        protected abstract void Reset();
    }
}
