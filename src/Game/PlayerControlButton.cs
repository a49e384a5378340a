/*
 * Turns a UI button click into a combat input on the first living player entity. Awake hooks Press
 * to the button's click and OnDestroy unhooks it. Press finds the player through the global
 * service locator and sets the attack or defence input chosen in the inspector. For heavy attacks
 * and defends, it also raises a global event.
 */
using System.Linq;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class PlayerControlButton : MonoBehaviour
    {
        public enum ControlInput
        {
            Attack,
            HeavyAttack,
            SpecialAttack,
            Defend,
        }

        [SerializeField]
        private ControlInput input;

        Button button;

        protected void Awake()
        {
            // Needs a Button on the same GameObject; without one, adding the listener throws.
            this.button = GetComponent<Button>();
            this.button.onClick.AddListener(this.Press);
        }
        protected void OnDestroy()
        {
            this.button.onClick.RemoveListener(this.Press);
        }
        /// <summary>
        /// Public, so it can also be called directly, apart from the click.
        /// </summary>
        public void Press()
        {
            var services = GlobalServiceLocator.Instance;
            var player = services.Get<EntityDatabase>().PlayerFilter().FirstOrDefault(e => e.IsAlive());
            // When no player is alive, the click does nothing.
            if (player == null)
            {
                return;
            }
            switch (this.input)
            {
                case ControlInput.Attack:
                    player.Services.Get<AttackControl>().SetInput(AttackInput.Attack_Normal);
                    break;
                case ControlInput.HeavyAttack:
                    player.Services.Get<AttackControl>().SetInput(AttackInput.Attack_Heavy);
                    // Only heavy attacks raise a global event among the attacks; normal and
                    // special ones do not.
                    services.Get<GlobalEvents>().Invoke(new PlayerHeavyAttackEvent());
                    break;
                case ControlInput.SpecialAttack:
                    player.Services.Get<AttackControl>().SetInput(AttackInput.Attack_Special);
                    break;
                case ControlInput.Defend:
                    player.Services.Get<DefenceControl>().SetInput(DefenceInput.Defend);
                    services.Get<GlobalEvents>().Invoke(new PlayerDefendEvent());
                    break;
            }
        }
    }
}
