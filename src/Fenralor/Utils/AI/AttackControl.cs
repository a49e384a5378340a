/*
 * Holds one entity's attack input and mirrors it into Animator bools. SetInput stores the input
 * and schedules a reset to None on the next frame through the base class. Each assignment to Input
 * pushes the new value to the animator through SetAnimatorParams.
 */
using UnityEngine;

namespace Fenralor.Utils.AI
{
    public class AttackControl : EntityControl
    {
        private Animator animator;
        private AttackInput attackInput;

        public AttackInput Input {
            get { return attackInput; }
            private set {
                attackInput = value;
                this.SetAnimatorParams(attackInput);
            }
        }

        public AttackControl(Animator anim) {
            this.animator = anim;
        }

        public override void OnDeactivate () {
            base.OnDeactivate();
            this.animator = null;
        }

        public void SetInput(AttackInput input) {
            MarkForReset();

            // While Attack_Special is stored, later inputs are dropped until Reset clears it,
            // though MarkForReset above still moves the reset to the next frame.
            if (this.Input != AttackInput.Attack_Special) {
                this.Input = input;
            }
        }

        protected override void Reset() {
            this.Input = AttackInput.None;
        }

        private void SetAnimatorParams (AttackInput attackInput) {
            if (this.animator == null) {
                return;
            }

            // Attack_Special and None both leave these two bools false.
            this.animator.SetBool("input_attack_normal", attackInput == AttackInput.Attack_Normal);
            this.animator.SetBool("input_attack_heavy", attackInput == AttackInput.Attack_Heavy);
        }
    }
}
