/*
 * Scene tests for health bounds, hit handling with blocking, stun and interrupt rules, death
 * events, character-state rules, respawn requests, and the wave service's groups, blockers and
 * entity tracking. Fighters come from Spawn with tags, a health amount and an unbuilt
 * DefendModifierService. Hits are built as CombatInfo and passed to the victim's
 * CombatHandlingService. Machines from Behave are read with Trace(machine, n), which the tests
 * compare against n-digit strings of state indices.
 */
using System;
using System.IO;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using UnityEngine;
using Xunit;
using State = Game.CharacterStateInfo.CharacterState;

namespace Game.Tests
{
    public class CombatTests : SceneTest
    {
        /// <summary>
        /// Every fighter gets StateActivator plus tag, health and defend-modifier services.
        /// Fighters built without tags still pass Tagged an empty list.
        /// </summary>
        static LocalServices Fighter(string name, int health, params string[] tags)
        {
            return Spawn(name, new ILocalService[] { Tagged(tags), Health(health), Unbuilt<DefendModifierService>() }, typeof(StateActivator));
        }

        /// <summary>
        /// Every hit travels along Vector3.right, and the culprit entity is null when no culprit is
        /// given. The CombatInfo is returned so that tests can read what the handler attached to
        /// it, such as WasBlockedInfo.
        /// </summary>
        static CombatInfo Hit(LocalServices victim, int damage, LocalServices culprit = null, bool stunning = false, bool interrupting = false, bool blockBreaking = false)
        {
            var hit = new CombatInfo(new DamageInfo(damage), new ParticipantsInfo(null, culprit?.Locator.Get<Entity>()), new HitPropertiesInfo(Vector3.right, stunning, interrupting, blockBreaking));
            victim.Locator.Get<CombatHandlingService>().ReceiveHit(hit);
            return hit;
        }

        [Fact]
        public void HealthIsHarmedHealedAndKilledWithinBounds()
        {
            var entity = Fighter("e", 10);
            var health = entity.Locator.Get<HealthService>();
            var machine = Behave(entity, -1, null, new EntityDeadRule());
            Entity killer = null;
            health.DeathEvent += (culprit, damage) => killer = culprit;
            health.Harm(4);
            health.Heal(9);
            // Harm 4 leaves 6, and healing 9 would give 15, so the expected 10 shows that healing
            // stops at the starting health.
            Assert.Equal(10, health.HealthPoints);
            health.Harm(3);
            Assert.Equal(7, health.HealthPoints);
            Assert.Equal("0", Trace(machine, 1));
            var culprit = Tagged();
            health.Harm(20, culprit);
            // 20 damage on 7 points stops at 0 rather than going negative, and the DeathEvent
            // handler receives the culprit that was passed.
            Assert.Equal(0, health.HealthPoints);
            Assert.Same(culprit, killer);
            // The EntityDeadRule machine moves from 0 to 1 only after the fatal harm.
            Assert.Equal("1", Trace(machine, 1));
            var other = Fighter("o", 3).Locator.Get<HealthService>();
            other.Kill();
            // Kill alone also brings health to 0.
            Assert.Equal(0, other.HealthPoints);
        }

        [Fact]
        public void HitIsBlockedWhileDefendingThenHarmsAndKills()
        {
            var victim = Fighter("victim", 10);
            var culprit = Fighter("culprit", 10);
            victim.transform.position = new Vector3(3, 0, 4);
            var machine = Behave(victim, -1, null, new CombatHitStunRule(), new CombatHitInterruptRule());
            Step();
            EntityDeathEvent death = null;
            Global<GlobalEvents>().Subscribe<EntityDeathEvent>(e => death = e);
            victim.Locator.Get<CharacterStateService>().EnterState(State.Defending);
            // A blocked hit reports WasBlocked true and costs no health, yet the stun rule's index
            // 1 still shows in the trace.
            Assert.True(Hit(victim, 4, culprit, stunning: true).Get<WasBlockedInfo>().WasBlocked);
            Assert.Equal(10, victim.Locator.Get<HealthService>().HealthPoints);
            Assert.Equal("11", Trace(machine, 2));
            victim.Locator.Get<CharacterStateService>().ExitState(State.Defending);
            // An unblocked hit carries no WasBlockedInfo at all, so Get returns null rather than
            // an entry set to false.
            Assert.Null(Hit(victim, 4, culprit, interrupting: true).Get<WasBlockedInfo>());
            Assert.Equal("2", Trace(machine, 1));
            Assert.Null(death);
            Hit(victim, 9, culprit);
            // The earlier 4 damage left 6 points, so 9 kills. The death event carries the victim,
            // the culprit, the victim's position and the hit's direction.
            Assert.Same(victim.Locator.Get<Entity>(), death.Info.Victim());
            Assert.Same(culprit.Locator.Get<Entity>(), death.Info.Culprit());
            // Assert.Equal uses Equals here, which compares components exactly, not the
            // approximate ==.
            Assert.Equal(new Vector3(3, 0, 4), death.Info.Get<LocationInfo>().Location);
            Assert.Equal(Vector3.right, death.Info.ImpactDirection());
        }

        [Fact]
        public void BlockBreakingHitWhileDefendingHarms()
        {
            var victim = Fighter("victim", 10);
            victim.Locator.Get<CharacterStateService>().EnterState(State.Defending);
            Assert.Null(Hit(victim, 4, blockBreaking: true).Get<WasBlockedInfo>());
            // A block-breaking hit gets through the defence: 10 - 4 = 6, and no WasBlockedInfo is
            // attached.
            Assert.Equal(6, victim.Locator.Get<HealthService>().HealthPoints);
        }

        [Fact]
        public void DeadEntityTakesNoHitAndNoHealing()
        {
            var victim = Fighter("victim", 5);
            var machine = Behave(victim, -1, null, new CombatHitStunRule());
            Step();
            var deaths = 0;
            Global<GlobalEvents>().Subscribe<EntityDeathEvent>(e => deaths++);
            Hit(victim, 9);
            Hit(victim, 9, stunning: true);
            victim.Locator.Get<HealthService>().Heal(3);
            // After the first hit kills, the second hit raises no further death event, moves no
            // stun index, and the heal leaves health at 0.
            Assert.Equal(1, deaths);
            Assert.Equal("0", Trace(machine, 1));
            Assert.Equal(0, victim.Locator.Get<HealthService>().HealthPoints);
        }

        [Fact]
        public void StateRulesFollowReportedStatesEachRound()
        {
            var entity = Fighter("e", 10);
            var machine = Behave(entity, 0, null, Configure(new CharacterStateEnteredRule(), "{'enterState':'Defending'}"),
                Configure(new CharacterStateExitedRule(), "{'exitState':'Defending'}"));
            var states = entity.Locator.Get<CharacterStateService>();
            for (var round = 0; round < 2; round++)
            {
                states.EnterState(State.Attacking);
                states.ExitState(State.Attacking);
                // Entering and leaving a state other than Defending keeps the machine at 0.
                Assert.Equal("000", Trace(machine, 3));
                states.EnterState(State.Defending);
                // Entering Defending moves it to 1, and leaving brings it back to 0; the second
                // round shows the rules respond again each time.
                Assert.Equal("111", Trace(machine, 3));
                states.ExitState(State.Defending);
                Assert.Equal("000", Trace(machine, 3));
            }
        }

        [Fact]
        public void PlayerDeathAsksForRespawn()
        {
            var player = Fighter("player", 5, "Tags/Player");
            var enemy = Fighter("enemy", 5, "Tags/Antagonist");
            Request(typeof(RespawnMonitoringService));
            var respawn = Global<RespawnMonitoringService>();
            Hit(enemy, 9, player);
            // A player killing an enemy does not ask for a respawn.
            Assert.False(respawn.ShouldRespawn);
            Hit(player, 9, enemy);
            // The player's death does ask for one, and ConsumeRespawn clears the request.
            Assert.True(respawn.ShouldRespawn);
            respawn.ConsumeRespawn();
            Assert.False(respawn.ShouldRespawn);
        }

        [Fact]
        public void WavesSnapGroupsAndTrackEntities()
        {
            var stderr = Console.Error;
            var errors = new StringWriter();
            // stderr is redirected so that the service's error messages about group names can be
            // checked afterwards.
            Console.SetError(errors);
            var waves = Configure(new WaveService(), "{'waveData':{'groups':[{'Name':'a','SpawnPaths':[{'Path':[{'Position':{'x':1,'y':3,'z':2}}]}]},{'Name':'a'},{'Name':'b'}]}}");
            Assert.Contains(Spawn("waves", new ILocalService[] { Tagged(), waves }).Locator.Get<Entity>(), Global<EntityDatabase>().GetFilter(e => true));
            // The spawn position (1, 3, 2) is expected back with y set to 0.
            Assert.Equal(new Vector3(1, 0, 2), waves.GetSpawnData("a")[0].StartPosition);
            // An unknown group name gives an empty result and an error message, not an exception.
            Assert.Empty(waves.GetSpawnData("c"));
            Console.SetError(stderr);
            Assert.Contains("Duplicate group name: a", errors.ToString());
            Assert.Contains("No such group name: c", errors.ToString());
            waves.SetBlocker(this);
            Assert.True(waves.Blocked);
            waves.RemoveBlocker(this);
            Assert.False(waves.Blocked);
            var dying = Fighter("dying", 5);
            var hostile = Fighter("hostile", 5);
            var friendly = Fighter("friendly", 5);
            var tracked = new GameObject("tracked");
            waves.AddHostile(dying.Locator.Get<Entity>());
            waves.AddHostile(hostile.Locator.Get<Entity>());
            waves.AddFriendly(friendly.Locator.Get<Entity>());
            waves.AddGameObject(tracked);
            Hit(dying, 9);
            // Two hostiles, one friendly and one plain object were added, and the expected 1
            // matches the one hostile still alive.
            Assert.Equal(1, waves.CurrentEntityCount);
            waves.Reset();
            Step();
            Assert.Equal(0, waves.CurrentEntityCount);
            // After Reset and a Step, every object still tracked tests false through Unity's
            // Object bool conversion.
            Assert.False(hostile || friendly || tracked);
            // The fighter that died before Reset still exists.
            Assert.True(dying);
        }
    }
}
