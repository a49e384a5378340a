/*
 * Checks the special attack charge, the score display and the combo trackers against hits traded
 * between spawned players and enemies. Player and Enemy spawn LocalServices carrying a tag and a
 * HealthService. Hit sends one damage to the victim's CombatHandlingService and names the
 * culprit's Entity, while Guard toggles the Defending state so hits can be blocked. Trackers are
 * built directly on the global GlobalEvents and EntityDatabase, and their values are read after
 * each sequence of hits. The HUD test wires the score, delta and combo fields under an inactive
 * root, activates it, then steps 0.1 s frames.
 */
using System;
using System.Collections.Generic;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Localization;
using Fenralor.Utils.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ScoreTests : SceneTest
    {
        /// <summary>
        /// The StateActivator is there for Behave to give the player a state machine.
        /// </summary>
        private static LocalServices Player() => Spawn("Player", new ILocalService[] { Tagged("Tags/Player"), Health(10) }, typeof(StateActivator));

        /// <summary>
        /// With the default health of 1, a single one-damage Hit kills the enemy.
        /// </summary>
        private static LocalServices Enemy(int health = 1) => Spawn("Enemy", new ILocalService[] { Tagged("Tags/Antagonist"), Health(health) });

        private static void Hit(LocalServices victim, LocalServices culprit) =>
            victim.Locator.Get<CombatHandlingService>().ReceiveHit(new CombatInfo(new DamageInfo(1), new ParticipantsInfo(null, culprit.Locator.Get<Entity>())));

        private static void Guard(LocalServices player, bool on)
        {
            player.Locator.Get<DefendModifierService>();
            var states = player.Locator.Get<CharacterStateService>();
            if (on) states.EnterState(CharacterStateInfo.CharacterState.Defending);
            else states.ExitState(CharacterStateInfo.CharacterState.Defending);
        }

        private static GameObject Child(string name, GameObject parent, params Type[] components)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            foreach (var component in components) child.AddComponent(component);
            return child;
        }

        private static UIElement TextElement(string name, GameObject hud)
        {
            // LocalizedText, text setting and UIElement share one GameObject.
            var element = Child(name, hud, typeof(LocalizedText), typeof(UIElementTextSetting), typeof(UIElement));
            Host.SetField(element.GetComponent<UIElementTextSetting>(), "text", element.GetComponent<LocalizedText>());
            return element.GetComponent<UIElement>();
        }

        private static ComboDisplayField ComboField(Type type, GameObject hud, List<ComboFieldInfo> settings)
        {
            var field = Child(type.Name, hud).AddComponent<ComboDisplayField>();
            // comboText is added first, so Text(field) reads the label and Text(field, 1) reads
            // the value.
            foreach (var text in new[] { "comboText", "valueText" }) Host.SetField(field, text, Child(text, field.gameObject).AddComponent<LocalizedText>());
            // The label shown is the tracker type's name.
            var info = new ComboFieldInfo { comboText = new SerializedString { value = new StringItem(type.Name) } };
            Host.SetField(info, "trackerType", new SerializedType(type));
            Host.SetField(info, "displayField", field);
            settings.Add(info);
            return field;
        }

        private static EntityDatabase Database => Global<EntityDatabase>();

        /// <summary>
        /// Inactive children are included, so hidden fields can still be read; the index follows
        /// child order.
        /// </summary>
        private static string Text(Component element, int index = 0) => element.GetComponentsInChildren<LocalizedText>(true)[index].text;

        [Fact]
        public void TrackersChargeTheSpecialAttackAndAClickStartsItEachRound()
        {
            var player = Player();
            var special = player.Locator.Get<PlayerSpecialAttackService>();
            Host.SetField(special, "canUseSpecialAttack", true);
            var full = 0;
            special.ChargeFullEvent += () => full++;
            // With back at 1 there are three states: started leads 0 to 1, completed leads 1 to 2,
            // and the last rule leads 2 back to 1.
            var machine = Behave(player, 1, null, new PlayerSpecialAttackStartedRule(), new PlayerSpecialAttackCompletedRule(), new PlayerSpecialAttackRule());
            var button = ControlButton("SpecialAttack");

            Hit(Enemy(), player);
            // One kill adds a charge of 0.006.
            Assert.Equal(0.006f, special.Charge, 5);
            Host.Click(button);
            // A click on a nearly empty charge does not start the attack, and the machine stays at
            // 0 for both frames.
            Assert.Equal("00", Trace(machine, 2));
            Assert.False(special.IsRunning);
            // Round: started (0 to 1), completed (1 to 2), then any special attack (2 back to 1).
            for (var round = 0; round < 2; round++)
            {
                special.FillSpecialBar();
                Host.Click(button);
                // The first frame still shows the previous state, 0 in the first round and 2 in
                // the second, and then state 1.
                Assert.Equal((round == 0 ? "0" : "2") + "111", Trace(machine, 4));
                Assert.True(special.IsRunning);
                special.ConsumeCharge();
                Hit(Enemy(), player);
                // A kill while the attack runs on consumed charge adds nothing.
                Assert.Equal(0f, special.Charge);
                special.FinishSpecialAttack();
                Assert.Equal("22", Trace(machine, 2));
            }
            Hit(Enemy(), player);
            // ChargeFullEvent fired once per round's FillSpecialBar.
            Assert.Equal(2, full);
            Assert.True(special.Charge > 0f);
        }

        [Fact]
        public void LinearChargerFillsTheChargeFromKillsUpToFull()
        {
            var player = Player();
            // Built with the linear charger instead of the locator's default.
            var special = new PlayerSpecialAttackService(player.Locator.Get<AttackControl>(), Global<GlobalEvents>(), player.Locator.Get<LinearSpecialAttackCharger>());
            Host.SetField(special, "canUseSpecialAttack", true);
            Hit(Enemy(), player);
            Assert.Equal(0.2f, special.Charge);
            for (var i = 0; i < 6; i++) Hit(Enemy(), player);
            // Each kill adds 0.2, and seven kills stop at 1 instead of reaching 1.4.
            Assert.Equal(1f, special.Charge);
        }

        [Fact]
        public void ScoreDisplayCountsUpShowsTheDeltaAndTheCombos()
        {
            var total = Global<ScoreTrackingService>().Score;
            // The total starts at 2500, and the display counts up toward it.
            total.Value = 2500;
            var hud = new GameObject("HUD");
            hud.SetActive(false);
            UIElement score = TextElement("Score", hud), delta = TextElement("Delta", hud);
            var field = hud.AddComponent<UIElementScoreField>();
            Host.SetField(field, "currentScoreField", score);
            Host.SetField(field, "deltaScoreField", delta);
            Host.SetField(hud.AddComponent<ScoreDisplay>(), "scoreDisplay", hud.AddComponent<UIElement>());
            var combo = hud.AddComponent<UIElementComboField>();
            var settings = new List<ComboFieldInfo>();
            ComboDisplayField normal = ComboField(typeof(NormalComboTracker), hud, settings), multi = ComboField(typeof(MultiHitTracker), hud, settings),
                flawless = ComboField(typeof(FlawlessKillTracker), hud, settings);
            Host.SetField(combo, "settings", settings);
            hud.SetActive(true);
            var player = Player();
            Step(1, 0.1f);
            // After one 0.1 s frame the display shows 125, which is 5% of 2500.
            Assert.Equal("125", Text(score));

            // A kill that raises the streak and the flawless kill is one raise of both.
            Hit(Enemy(), player);
            // The kill adds 2 to the total at once.
            Assert.Equal(2502, total.Value);
            // The delta only appears on the next frame.
            Assert.False(delta.gameObject.activeSelf);
            Step(1, 0.1f);
            Assert.True(delta.gameObject.activeSelf && normal.gameObject.activeSelf && flawless.gameObject.activeSelf && !multi.gameObject.activeSelf);
            // The delta shows +2, and the normal and flawless fields each show 1.
            Assert.Equal(new[] { "+2", "NormalComboTracker", "1", "1" }, new[] { Text(delta), Text(normal), Text(normal, 1), Text(flawless, 1) });
            Step(21, 0.1f);
            // After 2.1 s more the count reaches the total, shown with a group separator.
            Assert.Equal("2,502", Text(score));
            Assert.False(delta.gameObject.activeSelf || normal.gameObject.activeSelf || flawless.gameObject.activeSelf);
        }

        [Fact]
        public void StreakCountsKillsInARowAndBreaksWhenAHitHarmsThePlayerNotWhenItIsBlocked()
        {
            var player = Player();
            // The filter limits the streak to kills by the player.
            var combo = new NormalComboTracker(Global<GlobalEvents>(), Database.PlayerFilter());
            for (var i = 0; i < 2; i++) Hit(Enemy(), player);
            Guard(player, true);
            Hit(player, Enemy());
            Guard(player, false);
            // The blocked hit leaves the two-kill streak intact.
            Assert.Equal(2, combo.Value);
            Hit(player, Enemy());
            // An unguarded hit on the player resets the streak.
            Assert.Equal(0, combo.Value);
            Hit(Enemy(), player);
            Assert.Equal(1, combo.Value);
        }

        [Fact]
        public void OneHitStrikingSeveralEnemiesIsAMultiHit()
        {
            var player = Player();
            // With 3 health each enemy survives every hit here.
            var enemies = new[] { Enemy(3), Enemy(3), Enemy(3) };
            var tracker = new MultiHitTracker(Database.PlayerFilter(), Database);
            var increases = new List<int>();
            tracker.OnValueIncreased += (t, increase) => increases.Add(increase);
            Hit(enemies[0], player);
            Step();
            foreach (var enemy in enemies) Hit(enemy, player);
            // The lone hit before the frame gives no multi-hit, while three enemies struck in one
            // frame raise the value by 2 and then 1, to 3.
            Assert.Equal(new[] { 2, 1 }, increases);
            Assert.Equal(3, tracker.Value);
        }

        [Fact]
        public void FlawlessKillNeedsThePlayerUnharmedSinceTheEnemysFirstHit()
        {
            var player = Player();
            var tracker = new FlawlessKillTracker(Database.PlayerFilter(), Database);
            // With 2 health, each enemy dies on the player's second hit.
            LocalServices hurtDuring = Enemy(2), hitAfter = Enemy(2), blockedDuring = Enemy(2);
            Hit(blockedDuring, player);
            Guard(player, true);
            Hit(player, blockedDuring);
            Guard(player, false);
            Hit(blockedDuring, player);
            Hit(hurtDuring, player);
            Hit(player, hurtDuring);
            Hit(hitAfter, player);
            Hit(hurtDuring, player);
            Hit(hitAfter, player);
            // blockedDuring and hitAfter die flawless; hurtDuring harmed the player between its
            // hits and does not count.
            Assert.Equal(2, tracker.Value);
        }
    }
}
