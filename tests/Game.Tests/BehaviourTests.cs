/*
 * Scene tests for the player's control buttons, combat targeting, target assist, the enemies'
 * path, threaten, engage and attack sequence, the combat arbiter, and the tutorial rules. Each
 * test spawns tagged entities through the shared helpers and passes rules to Behave. It then
 * drives frames with Step and input with Host.Click and Host.SetAxis. Results are read from
 * animator bools, from the index that Current reports for the returned machine, or from the
 * arbiter's events.
 */
using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Injection;
using Fenralor.Utils.Nodes;
using Fenralor.Utils.Services;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BehaviourTests : SceneTest
    {
        /// <summary>
        /// The JSON prefix is left unclosed on purpose: callers end it with "}" or append more
        /// fields first, as in Assist + ",'maxDistance':2}".
        /// </summary>
        private const string Assist = "{'targetProviderType':'Fenralor.Utils.Entities.PlayerTargetAssistTargetProvider'";

        /// <summary>
        /// The tag service is put in front of the given services, StateActivator and Animator are
        /// added, and the position is set after creation, always at height 0.
        /// </summary>
        private static LocalServices Spawn(string tag, float x, float z, params ILocalService[] services)
        {
            var entity = Spawn(tag, services.Prepend(Tagged(tag)).ToArray(), typeof(StateActivator), typeof(Animator));
            entity.transform.position = new Vector3(x, 0, z);
            return entity;
        }

        [Fact]
        public void ControlButtonsSetTheAnimatorInputsForTheirFrameAndDriveTheAttackModeRule()
        {
            var player = Spawn("Tags/Player", 0, 0, Health(1));
            // The rule is configured with Attack_Heavy, so the test expects only the heavy button
            // to move the machine to index 1.
            var machine = Behave(player, -1, null, Configure(new PlayerAttackModeRule(), "{'AttackInputType':'Attack_Heavy'}"));
            var animator = player.GetComponent<Animator>();
            var attack = player.Locator.Get<AttackControl>();
            Button normal = ControlButton("Attack"), heavy = ControlButton("HeavyAttack");
            Step();
            Host.Click(normal);
            Host.Click(ControlButton("Defend"));
            Step();
            // Both clicks made before this step show up as set bools on the frame that follows
            // them.
            Assert.True(animator.GetBool("input_attack_normal") && animator.GetBool("input_defend"));
            Step();
            // One frame later both bools are cleared, and a normal attack or a defend leaves the
            // machine at 0.
            Assert.False(animator.GetBool("input_attack_normal") || animator.GetBool("input_defend") || Current(machine) > 0);
            Host.Click(heavy);
            Step();
            Assert.Equal(1, Current(machine));
            attack.SetInput(AttackInput.Attack_Special);
            attack.SetInput(AttackInput.Attack_Normal);
            // The Attack_Normal set after Attack_Special in the same frame neither replaces it nor
            // sets the normal-attack bool.
            Assert.True(attack.Input == AttackInput.Attack_Special && !animator.GetBool("input_attack_normal"));
            player.Locator.Get<HealthService>().Kill();
            Step();
            Host.Click(normal);
            Step();
            // Once the player's HealthService is killed, clicking the normal button no longer sets
            // its animator input.
            Assert.False(animator.GetBool("input_attack_normal"));
        }

        [Fact]
        public void CombatTargetingFollowsTheStickAndGuardsTheTargetRules()
        {
            Spawn("Tags/Camera", 0, 0);
            var enemy = Spawn("Tags/Antagonist", 3, 0);
            var player = Spawn("Tags/Player", 0, 0);
            var machine = Behave(player, -1, Configure(new PlayerCombatTargeting(), "{'targetTag':'Tags/Antagonist','range_focal':4,'range_peripheral':1.5}"),
                Configure(new HasTargetEntityRule(), Assist + "}"), Configure(new AttackTargetDistanceRule(), Assist + ",'maxDistance':2}"));
            var animator = player.GetComponent<Animator>();
            Step(2);
            // With no stick input, the enemy at x = 3 neither sets combat_range nor lets the
            // machine pass index 0.
            Assert.False(animator.GetBool("combat_range") || Current(machine) > 0);
            Host.SetAxis("Horizontal", 1);
            Step(2);
            // After the stick is pushed, combat_range turns on and the machine stops at 1, since
            // the enemy is still 3 away against the maxDistance of 2.
            Assert.True(animator.GetBool("combat_range") && Current(machine) == 1);
            enemy.transform.position = new Vector3(2, 0, 0);
            Step();
            // Moving the enemy from x = 3 to x = 2 is what takes the machine from 1 to 2.
            Assert.Equal(2, Current(machine));
        }

        [Theory]
        [InlineData(0, 3.9f, true)]
        [InlineData(1.6f, 0, false)]
        [InlineData(1, -0.05f, false)]
        public void TargetAssistWeighsTheEdgesOfAngleAndRange(float x, float z, bool found)
        {
            Spawn("Tags/Camera", 0, 0);
            Spawn("Tags/Antagonist", x, z);
            var assist = Spawn("Tags/Player", 0, 0).Locator.Get<PlayerTargetAssistTargetProvider>();
            assist.ReconfigureRanges("Tags/Antagonist", 4, 1.5f, 1, 0);
            Assert.Equal(found, assist.TargetEntity != null);
        }

        [Fact]
        public void EnemiesWalkTheirPathThreatenThenEngageWaitAndAttackInTurn()
        {
            var player = Spawn("Tags/Player", 0, 3);
            var enemies = new[] { 1, 2 }.Select(x => Spawn("Tags/Antagonist", 0, 0,
                Configure(new EntityPathService(), "{'waypoints':[{'x':" + x + ",'y':0,'z':1}]}"))).ToList();
            var machines = enemies.Select(e => Behave(e, 2, null, new EntityAwakeRule(),
                Configure(new RequestThreatenRule(), "{'enemyTag':'Tags/Player'}"),
                new RequestEngageRule(), Configure(new RequestAttackRule(), "{'pauseBeforeAttackTime':0.5,'timeDeviation':0}"))).ToList();
            Step(20);
            // After 20 frames neither enemy's machine has left index 0.
            Assert.Equal(new[] { 0, 0 }, machines.Select(Current));
            // Each granted attack leads from the waiting state (3) back to engaging (2).
            var attacks = new List<(int Frame, int Enemy)>();
            for (var frame = 0; frame < 200; frame++)
            {
                var waiting = machines.Select(m => Current(m) == 3).ToList();
                Step();
                // An attack is logged for each enemy whose machine read 3 before the step and 2
                // after it, tagged with the loop's frame.
                attacks.AddRange(Enumerable.Range(0, 2).Where(i => waiting[i] && Current(machines[i]) == 2).Select(i => (frame, i)));
            }
            // Assert.Equal compares through Equals, which matches the components exactly, so the
            // enemy must sit exactly on its single waypoint and not merely within the approximate
            // == tolerance.
            Assert.Equal(new Vector3(2, 0, 1), enemies[1].transform.position);
            Assert.Same(player.Locator.Get<Entity>(), enemies[1].Locator.Get<CombatArbiterTargetProvider>().TargetEntity);
            // The distinct frame count equals the attack count, so no two attacks were granted in
            // the same frame.
            Assert.Equal(attacks.Count, attacks.Select(a => a.Frame).Distinct().Count());
            var turns = attacks.GroupBy(a => a.Enemy, a => a.Frame).ToList();
            Assert.Equal(2, turns.Count);
            // Zipping each enemy's frames with themselves shifted by one gives consecutive pairs.
            // Attacks at frames 50 and 85, for example, give a gap of 35, which must lie within 30
            // to 40.
            Assert.All(turns, t => Assert.All(t.Zip(t.Skip(1)), p => Assert.InRange(p.Second - p.First, 30, 40)));
        }

        [Fact]
        public void ArbiterLimitsEngagingAndAttackingKeepsHoldsWhenDeniedAndForgetsTheDead()
        {
            // (3 - i) % 3 places entities 0, 1 and 2 at x = 3, 2 and 1.
            var entities = Enumerable.Range(0, 3).Select(i => Spawn("Tags/Antagonist", (3 - i) % 3, 0, Health(10)).Locator.Get<Entity>()).ToList();
            var grants = new List<string>();
            // Each event received by an entity is logged as its index plus the first letter of the
            // event's type name, so "0A" is an A-named event sent to entity 0.
            entities.ForEach(e => e.CommunicationChannel.SubscribeToAll(ev => grants.Add(entities.IndexOf(e) + ev.GetType().Name.Substring(0, 1))));
            var arbiter = Global<CombatArbiter>();
            entities.ForEach(arbiter.RequestEngage);
            arbiter.RequestAttack(entities[0]);
            arbiter.RequestEngage(entities[2]);
            arbiter.RequestAttack(entities[1]);
            arbiter.RequestEngage(entities[2]);
            arbiter.RequestAttack(entities[0]);
            entities[0].HealthService().Kill();
            arbiter.RequestAttack(entities[1]);
            arbiter.RequestEngage(entities[2]);
            // The first two engage requests are granted and entity 2's is denied, as are its later
            // ones while 0 and 1 hold theirs. Entity 0's attack is granted on both requests, but
            // entity 1's is denied while 0 holds it. Once 0 is killed, 1's attack and 2's engage
            // are granted.
            Assert.Equal("0E 1E 0A 0A 1A 2E", string.Join(" ", grants));
            // For the dead entity 0, the arbiter is expected to return entity 2, although entity 1
            // stands nearer to 0's position.
            Assert.Same(entities[2], arbiter.RequestTarget(entities[0], "Tags/Antagonist"));
        }

        [Fact]
        public void TutorialRulesWaitForTheActionAndTheTimeOutEachTimeAndTheHintHidesOnMovement()
        {
            var machine = Behave(Spawn("Tags/Player", 0, 0), 0, null, Configure(new PlayerMovementRule(), "{'timeOut':0.5}"),
                Configure(new PlayerDefendRule(), "{'timeOut':0.5}"), Configure(new PlayerHeavyAttackRule(), "{'timeOut':0.5}"));
            var hint = new GameObject("Hint");
            var checker = new GameObject("Checker").AddComponent<MovementChecker>();
            Host.SetField(checker, "MovementArea", hint);
            // The checker is created outside Spawn, so injection over the global locator is run on
            // its object by hand.
            new InterfaceInjector(GlobalServiceLocator.Instance).Inject(checker.gameObject);
            Button defend = ControlButton("Defend"), heavy = ControlButton("HeavyAttack");
            // Twice round: the stick moves, then each button in turn (a heavy attack comes while its rule does not listen).
            for (var i = 0; i < 6; i++)
            {
                Step(35);
                // The hint is active only on the first round, before the stick has ever moved.
                // Once hidden, it stays hidden in the second round too.
                Assert.Equal((i % 3, i == 0), (Current(machine), hint.activeSelf));
                Host.SetAxis("Vertical", -1);
                Host.Click(i % 3 == 1 ? defend : heavy);
                Step(20);
                Host.SetAxis("Vertical", 0);
                Assert.Equal(i % 3, Current(machine));
                Step(15);
                // Each rule waits for both its action and more time to pass. The machine is still
                // at i % 3 twenty frames after the input and reaches the next index fifteen frames
                // later, with 2 wrapping to 0.
                Assert.Equal((i + 1) % 3, Current(machine));
            }
        }
    }
}
