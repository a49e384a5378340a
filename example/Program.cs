/*
 * Runs the game scene as a text loop. Main registers scene 0, loads it and then reads console
 * lines until input ends or "quit" is typed. Command turns each line into Host input or a direct
 * hit and returns how many seconds to simulate. Run steps that time in 1/60 s frames, ends a
 * pending defend when its second is up, and calls Print to write the HUD state. Every method
 * shares the static scene and defendingUntil fields, so scene must be set by LoadScene before the
 * first Run.
 */
using System;
using System.Globalization;
using System.Linq;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The start: does Unity's part for the game's scripts on the stand-in. It loads the scene, then
    /// takes each typed line as the player's devices (or as an attack animation landing a hit, which
    /// is not in this code), runs the player loop for half a second and prints what the screen shows.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed once at start and again for any unknown command.
        /// </summary>
        private const string Help =
            "move X Y | attack | heavy | special | defend | hit [N] | hurt [N] | click | space | wait S | help | quit";

        private static Scene scene;
        /// <summary>
        /// Time.time at which the Defending state is exited. -1 means no exit is pending. The
        /// "defend" command sets it, and Run and Print read it.
        /// </summary>
        private static float defendingUntil = -1f;

        public static void Main()
        {
            // The lambda assigns the static field, so scene stays null until LoadScene(0) calls
            // this builder.
            Host.RegisterScene(0, () => scene = new Scene());
            SceneManager.LoadScene(0);
            Console.WriteLine(Help);
            // Simulates half a second before reading input, so the first status line shows the
            // scene after its start-up frames.
            Run(0.5f);
            string line;
            // ReadLine returns null at end of input, which ends the loop just as "quit" does.
            while ((line = Console.ReadLine()) != null)
            {
                // For example, " Move 1  -0.5 " becomes ["move","1","-0.5"]. RemoveEmptyEntries
                // drops the extra spaces.
                var words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words[0] == "quit")
                {
                    break;
                }
                Run(Command(words));
            }
        }

        /// <summary>
        /// Returns the seconds to simulate: 0.5 for most commands, the given number for "wait"
        /// (default 1), and 0 for an unknown word, so Run prints the status again with no steps.
        /// </summary>
        private static float Command(string[] words)
        {
            var player = scene.Player.Locator;
            switch (words[0])
            {
                case "move":
                    // A missing or unreadable number falls back to 0, so a bare "move" sets both
                    // axes to zero. The axes keep their values until the next "move".
                    Host.SetAxis("Horizontal", Number(words, 1, 0));
                    Host.SetAxis("Vertical", Number(words, 2, 0));
                    break;
                case "attack": Host.Click(scene.Attack); break;
                case "heavy": Host.Click(scene.HeavyAttack); break;
                case "special": Host.Click(scene.SpecialAttack); break;
                case "defend":
                    Host.Click(scene.Defend);
                    // Besides clicking the button, enters Defending directly. Run exits the state
                    // on the first frame one game second later.
                    player.Get<CharacterStateService>().EnterState(CharacterStateInfo.CharacterState.Defending);
                    defendingUntil = Time.time + 1f;
                    break;
                case "hit":
                    // Prefers the player's assist target; otherwise takes the first alive enemy in
                    // scene order. When none is alive, or the player is dead, nothing is hit.
                    var target = player.Get<PlayerTargetAssistTargetProvider>().TargetEntity
                        ?? scene.Enemies.Select(e => e.Locator.Get<Entity>()).FirstOrDefault(e => e.IsAlive());
                    if (target != null && player.Get<Entity>().IsAlive())
                    {
                        // Damage defaults to 1. The cast truncates, so "hit 2.7" deals 2.
                        Hit(target, player.Get<Entity>(), (int)Number(words, 1, 1));
                    }
                    break;
                case "hurt":
                    var enemy = scene.Enemies.Select(e => e.Locator.Get<Entity>()).FirstOrDefault(e => e.IsAlive());
                    // When every enemy is dead, enemy is null and Hit falls back to
                    // Vector3.forward as the direction, with no culprit.
                    Hit(player.Get<Entity>(), enemy, (int)Number(words, 1, 1));
                    break;
                case "click": Host.ReleaseMouseButton(0); break;
                case "space": Host.PressKey(KeyCode.Space); break;
                case "wait": return Number(words, 1, 1);
                default: Console.WriteLine(Help); return 0f;
            }
            return 0.5f;
        }

        /// <summary>
        /// What an attack animation does when it lands: a hit through the victim's CombatHandlingService.
        /// </summary>
        private static void Hit(Entity victim, Entity culprit, int damage)
        {
            // Points from culprit to victim. For example, a culprit at (0,0,0) and a victim at
            // (0,0,3) give (0,0,1).
            var direction = culprit == null ? Vector3.forward : (victim.Position() - culprit.Position()).normalized;
            victim.Services.Get<CombatHandlingService>().ReceiveHit(
                new CombatInfo(new DamageInfo(damage), new ParticipantsInfo(victim, culprit), new HitPropertiesInfo(direction, false, false, false)));
        }

        private static void Run(float seconds)
        {
            // Uses fixed 1/60 s frames, so 0.5 s is about 30 steps and 0 s gives none. Float
            // accumulation can add a step.
            for (var t = 0f; t < seconds; t += 1f / 60f)
            {
                Host.Step(1f / 60f);
                // Checked after every frame, so ExitState runs once, on the first frame at or past
                // the deadline, and the deadline is then cleared.
                if (defendingUntil >= 0f && Time.time >= defendingUntil)
                {
                    defendingUntil = -1f;
                    scene.Player.Locator.Get<CharacterStateService>().ExitState(CharacterStateInfo.CharacterState.Defending);
                }
            }
            // Printed once per Run, after all the frames.
            Print();
        }

        private static void Print()
        {
            var player = scene.Player.Locator;
            var respawn = GlobalServiceLocator.Instance.Get<RespawnMonitoringService>().ShouldRespawn;
            // The delta shows only while its GameObject is active in the hierarchy. Each active
            // combo display lists the texts of all its LocalizedText children.
            Console.WriteLine("HEALTH {0} {1}   SPECIAL {2}   SCORE {3} {4}  {5}",
                Bar(scene.HealthBar.CurrentProgress), player.Get<HealthService>().HealthPoints, Bar(scene.SpecialBar.CurrentProgress),
                scene.Score.text, scene.Delta.gameObject.activeInHierarchy ? scene.Delta.text : "",
                string.Join("  ", scene.Combos.Where(c => c.gameObject.activeInHierarchy).Select(c => string.Join(" ", c.GetComponentsInChildren<LocalizedText>().Select(t => t.text)))));
            Console.WriteLine("enemies left {0}   target {1}   {2}{3}{4}{5}",
                scene.Wave.CurrentEntityCount, player.Get<PlayerTargetAssistTargetProvider>().TargetEntity == null ? "none" : "in range",
                scene.MovementHint.activeSelf ? "[move the stick to walk]  " : "",
                defendingUntil >= 0f ? "[defending]  " : "",
                scene.Skip.Skip ? "[skipped]  " : "",
                respawn ? "[you died: respawn]" : "");
        }

        private static string Bar(float progress)
        {
            // Clamps to 0..1 and scales to ten cells. For example, 0.46 becomes 4.6, which rounds
            // to 5 and prints "[#####-----]".
            var filled = Mathf.RoundToInt(Mathf.Clamp01(progress) * 10);
            return "[" + new string('#', filled) + new string('-', 10 - filled) + "]";
        }

        private static float Number(string[] words, int index, float fallback)
        {
            float value;
            // Parses with the invariant culture, so "0.5" is read the same in every locale. A
            // missing word or unparsable text yields the fallback.
            return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }
    }
}
