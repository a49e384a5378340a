/*
 * Holds one entity's defence input and mirrors it into the Animator's input_defend bool. Unlike
 * AttackControl, SetInput never ignores a call: each call overwrites Input and moves the reset to
 * None onto the next frame, so Defend lasts only until the next frame's reset unless SetInput is
 * called again.
 */
using UnityEngine;

namespace Fenralor.Utils.AI
{
    public class DefenceControl : EntityControl
    {
        private Animator animator;
        private DefenceInput defenceInput;

        public DefenceInput Input {
            get { return defenceInput; }
            private set {
                defenceInput = value;
                this.SetAnimatorParams(defenceInput);
            }
        }

        public DefenceControl(Animator anim) {
            this.animator = anim;
        }

        public override void OnDeactivate () {
            base.OnDeactivate();
            this.animator = null;
        }

        public void SetInput(DefenceInput input) {
            this.Input = input;

            MarkForReset();
        }

        protected override void Reset() {
            this.Input = DefenceInput.None;
        }

        private void SetAnimatorParams (DefenceInput defenceInput) {
            if (this.animator == null) {
                return;
            }

            this.animator.SetBool("input_defend", defenceInput == DefenceInput.Defend);
        }
    }
}
