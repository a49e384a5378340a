using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Injection;
using Fenralor.Utils.Nodes;
using Fenralor.Utils.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BehaviourTests : SceneTest
    {
        private class State : Fenralor.Utils.Services.Action
        {
        }

        private const string Assist = "{'targetProviderType':'Fenralor.Utils.Entities.PlayerTargetAssistTargetProvider'";

        // The entity's machine runs states, the start one first, each left for the next through one rule
        // (with loop, the last one back to the start).
        private static StateActivator Behave(LocalServices entity, bool loop, Node start, params Rule[] rules)
        {
            var canvas = ScriptableObject.CreateInstance<NodeCanvas>();
            var states = Enumerable.Range(0, rules.Length + (loop ? 0 : 1)).Select(i => i == 0 && start != null ? start : new State()).ToList();
            for (var i = 0; i < rules.Length; i++)
            {
                states[i].AddLink(states[(i + 1) % states.Count], rules[i]);
            }
            states.ForEach(canvas.AddNode);
            var machine = entity.GetComponent<StateActivator>();
            Host.SetField(machine, "canvas", canvas);
            return machine;
        }

        private static int Current(StateActivator m)
        {
            return m.nodesInstance.EnumerateNodes().ToList().IndexOf(m.ActiveNodes.Single());
        }

        private static LocalServices Spawn(string tag, float x, float z, params ILocalService[] services)
        {
            var entity = Spawn(tag, services.Prepend(Tagged(tag)).ToArray(), typeof(StateActivator), typeof(Animator));
            entity.transform.position = new Vector3(x, 0, z);
            return entity;
        }

        [Fact]
        public void ControlsSetTheAnimatorInputsForAFrameAndDriveTheAttackModeRule()
        {
            var player = Spawn("Tags/Player", 0, 0);
            var machine = Behave(player, false, null, Configure(new PlayerAttackModeRule(), "{'AttackInputType':'Attack_Heavy'}"));
            var animator = player.GetComponent<Animator>();
            var attack = player.Locator.Get<AttackControl>();
            Step();
            attack.SetInput(AttackInput.Attack_Normal);
            player.Locator.Get<DefenceControl>().SetInput(DefenceInput.Defend);
            Assert.True(animator.GetBool("input_attack_normal") && animator.GetBool("input_defend"));
            Step();
            Assert.False(animator.GetBool("input_attack_normal") || animator.GetBool("input_defend") || Current(machine) > 0);
            attack.SetInput(AttackInput.Attack_Heavy);
            Step();
            Assert.Equal(1, Current(machine));
            attack.SetInput(AttackInput.Attack_Special);
            attack.SetInput(AttackInput.Attack_Normal);
            Assert.True(attack.Input == AttackInput.Attack_Special && !animator.GetBool("input_attack_normal"));
        }

        [Fact]
        public void CombatTargetingFollowsTheStickAndGuardsTheTargetRules()
        {
            Spawn("Tags/Camera", 0, 0);
            var enemy = Spawn("Tags/Antagonist", 3, 0);
            var player = Spawn("Tags/Player", 0, 0);
            var machine = Behave(player, false, Configure(new PlayerCombatTargeting(), "{'targetTag':'Tags/Antagonist','range_focal':4,'range_peripheral':1.5}"),
                Configure(new HasTargetEntityRule(), Assist + "}"), Configure(new AttackTargetDistanceRule(), Assist + ",'maxDistance':2}"));
            var animator = player.GetComponent<Animator>();
            Step(2);
            Assert.False(animator.GetBool("combat_range") || Current(machine) > 0);
            Host.SetAxis("Horizontal", 1);
            Step(2);
            Assert.True(animator.GetBool("combat_range") && Current(machine) == 1);
            enemy.transform.position = new Vector3(2, 0, 0);
            Step();
            Assert.Equal(2, Current(machine));
        }

        [Theory]
        [InlineData(0, 3.9f, true)]
        [InlineData(0, 4.1f, false)]
        [InlineData(1.4f, 0, true)]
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
        public void EnemiesWalkTheirPathThenThreatenEngageAndAttackOneAtATime()
        {
            var player = Spawn("Tags/Player", 0, 3);
            var enemies = new[] { 1, 2 }.Select(x => Spawn("Tags/Antagonist", 0, 0,
                Configure(new EntityPathService(), "{'waypoints':[{'x':" + x + ",'y':0,'z':1}]}"))).ToList();
            var machines = enemies.Select(e => Behave(e, false, null, new EntityAwakeRule(),
                Configure(new RequestThreatenRule(), "{'enemyTag':'Tags/Player'}"),
                new RequestEngageRule(), Configure(new RequestAttackRule(), "{'pauseBeforeAttackTime':0}"))).ToList();
            Step(20);
            Assert.Equal(new[] { 0, 0 }, machines.Select(Current));
            Step(80);
            Assert.Equal((new Vector3(2, 0, 1), 4, 3), (enemies[1].transform.position, Current(machines[0]), Current(machines[1])));
            Assert.Same(player.Locator.Get<Entity>(), enemies[1].Locator.Get<CombatArbiterTargetProvider>().TargetEntity);
        }

        [Fact]
        public void ArbiterLimitsEngagingAndAttackingAndForgetsTheDead()
        {
            var entities = Enumerable.Range(0, 3).Select(i => Spawn("Tags/Antagonist", (3 - i) % 3, 0, Health(10)).Locator.Get<Entity>()).ToList();
            var grants = new List<string>();
            entities.ForEach(e => e.CommunicationChannel.SubscribeToAll(ev => grants.Add(entities.IndexOf(e) + ev.GetType().Name.Substring(0, 1))));
            var arbiter = Global<CombatArbiter>();
            entities.ForEach(arbiter.RequestEngage);
            arbiter.RequestAttack(entities[0]);
            arbiter.RequestEngage(entities[2]);
            arbiter.RequestAttack(entities[1]);
            arbiter.RequestAttack(entities[0]);
            entities[0].HealthService().Kill();
            arbiter.RequestAttack(entities[1]);
            Assert.Equal("0E 1E 0A 2E 0A 1A", string.Join(" ", grants));
            Assert.Same(entities[2], arbiter.RequestTarget(entities[0], "Tags/Antagonist"));
        }

        [Fact]
        public void TutorialRulesWaitForTheActionAndTheTimeOutEachTimeAndTheHintHidesOnMovement()
        {
            var machine = Behave(Spawn("Tags/Player", 0, 0), true, null, Configure(new PlayerMovementRule(), "{'timeOut':0.5}"),
                Configure(new PlayerDefendRule(), "{'timeOut':0.5}"), Configure(new PlayerHeavyAttackRule(), "{'timeOut':0.5}"));
            var hint = new GameObject("Hint");
            var checker = new GameObject("Checker").AddComponent<MovementChecker>();
            Host.SetField(checker, "MovementArea", hint);
            new InterfaceInjector(GlobalServiceLocator.Instance).Inject(checker.gameObject);
            // Twice round: the stick moves, then each event in turn (a heavy attack comes while its rule does not listen).
            for (var i = 0; i < 6; i++)
            {
                Step(35);
                Assert.Equal((i % 3, i == 0), (Current(machine), hint.activeSelf));
                Host.SetAxis("Vertical", -1);
                Global<GlobalEvents>().Invoke(i % 3 == 1 ? (IEvent)new PlayerDefendEvent() : new PlayerHeavyAttackEvent());
                Step(20);
                Host.SetAxis("Vertical", 0);
                Assert.Equal(i % 3, Current(machine));
                Step(15);
                Assert.Equal((i + 1) % 3, Current(machine));
            }
        }
    }
}
