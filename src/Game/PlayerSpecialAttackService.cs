/*
 * Tracks the player's special-attack charge and starts the attack when the bar is full and the
 * special input is set. The injected charger raises the charge through OnChargerValueIncreased,
 * the Charge setter clamps it and fires the change and full events, and LateUpdate checks
 * AttackControl each frame. Callers end the attack with FinishSpecialAttack and empty the bar with
 * ConsumeCharge.
 */
using System;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using UnityEngine;

namespace Game
{
    public class PlayerSpecialAttackService : LocalService, ILateUpdatable
    {
        private const float CHARGE_PER_KILL = 0.1f;

        public event Action<float, float> ChargeChangedEvent = delegate { };
        public event Action ChargeFullEvent = delegate { };
        public event Action AttackStartedEvent = delegate { };
        public event Action AttackEndedEvent = delegate { };

        private AttackControl attackControl;
        private GlobalEvents globalEvents;

        private float charge;

        [SerializeField]
        private bool canUseSpecialAttack = false;

        private ISpecialAttackCharger charger;

        public PlayerSpecialAttackService(AttackControl attackControl, GlobalEvents globalEvents, ISpecialAttackCharger charger)
        {
            this.attackControl = attackControl;
            this.globalEvents = globalEvents;
            this.charger = charger;
            this.charger.OnValueIncreased += this.OnChargerValueIncreased;
        }

        public float Charge
        {
            get { return this.canUseSpecialAttack ? this.charge : 0.0f; }
            // Clamps to [0, 1] and fires events only on a real change. For example, 0.95 plus a
            // 0.09 increment becomes 1.0 and fires ChargeChangedEvent(0.95, 1.0) then
            // ChargeFullEvent; further increments at 1.0 fire nothing.
            private set
            {
                var oldCharge = this.charge;
                this.charge = Mathf.Clamp(value, 0.0f, 1.0f);
                if (this.charge != oldCharge) {
                    this.ChargeChangedEvent(oldCharge, this.charge);
                    if (this.IsCharged) {
                        this.ChargeFullEvent();
                    }
                }
            }
        }

        public bool IsCharged { get { return this.canUseSpecialAttack && this.Charge >= 1.0f; } }

        public bool IsRunning { get; private set; }

        public override void OnActivate()
        {
            base.OnActivate();
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
        }

        /// <summary>
        /// Starting the attack does not consume charge, so while the bar stays full each LateUpdate
        /// that sees Attack_Special raises the start events again.
        /// </summary>
        public void LateUpdate() {
            if (this.attackControl.Input == AttackInput.Attack_Special) {
                this.TryPerformSpecialAttack();
            }
        }

        public void FillSpecialBar() {
            this.Charge = 1.0f;
        }

        public void ConsumeCharge() {
            Charge = 0;
        }

        public void FinishSpecialAttack() {
            this.IsRunning = false;
            this.AttackEndedEvent();
        }

        private void TryPerformSpecialAttack() {
            if (!this.IsCharged || !this.canUseSpecialAttack) {
                return;
            }

            this.IsRunning = true;
            this.AttackStartedEvent();
            this.globalEvents.Invoke(new PlayerSpecialAttackEvent());
        }

        /// <summary>
        /// Increments are ignored while an attack is running, so the bar cannot refill mid-attack.
        /// </summary>
        private void OnChargerValueIncreased(float increment) {
            if (!this.IsRunning) {
                this.Charge += increment;
            }
        }
    }
}
