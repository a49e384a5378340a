/*
 * Builds HUD components in a hand-made scene and checks what they show after simulated frames and
 * input. Each test adds children under an inactive root with Add, which parents a new GameObject,
 * adds the component and fills its serialized fields from json. Private references are then wired
 * through Host.SetField, and the root is activated so components start with every field set. Step
 * advances frames, while Host.Tap, Host.PressKey and Host.Click feed input. The tests cover the
 * health and special bars, near-dead effects, skip, legal and restart buttons, platform text, the
 * QTE area, mission locks and decorations.
 */
using System.Collections.Generic;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Localization;
using Fenralor.Utils.Services;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HudTests : SceneTest
    {
        /// <summary>
        /// The default json "{}" leaves every serialized field at its value from construction.
        /// </summary>
        private static T Add<T>(GameObject parent, string name, string json = "{}") where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return Configure(go.AddComponent<T>(), json);
        }

        /// <summary>
        /// The root starts inactive so children added later do not start until the test calls
        /// SetActive(true).
        /// </summary>
        private static GameObject Scene()
        {
            var scene = new GameObject("Scene");
            scene.SetActive(false);
            return scene;
        }

        private static SerializedString Serialized(string text)
        {
            // The text lands in value.text; Configure turns the single quotes into double quotes.
            return Configure(new SerializedString(), "{'value':{'text':'" + text + "'}}");
        }

        private static void Set(object target, params (string, object)[] fields)
        {
            // Pairs are applied in order, so a later pair naming the same field overwrites an
            // earlier one.
            System.Array.ForEach(fields, f => Host.SetField(target, f.Item1, f.Item2));
        }

        // A Godbar easing its GodsProgressSetting's tip and stretch images, added to fills.
        private static void Bar<T>(GameObject hud, List<Image> fills) where T : Godbar
        {
            // The bar's progress field gets this element, not the GodsProgressSetting child that
            // holds the images.
            var element = Add<UIElement>(hud, "Bar");
            // The list grows by two per call, so fills[^2] and fills[^1] are always this call's
            // tip and stretch: after two calls it holds health tip, health stretch, special tip,
            // special stretch.
            fills.AddRange(new[] { Add<Image>(hud, "Tip"), Add<Image>(hud, "Stretch") });
            Set(Add<GodsProgressSetting>(element.gameObject, "Progress"), ("tip", fills[^2]), ("stretch", fills[^1]));
            // The targetTag matches the tag the player is later spawned with.
            Set(Add<T>(hud, typeof(T).Name, "{'targetTag':'Tags/Player'}"), ("progress", element));
        }

        private static float[] Rounded(params float[] values)
        {
            // Rounding lets exact array comparison survive float drift; 0.2 / 0.85 ≈ 0.235 becomes
            // 0.24.
            return System.Array.ConvertAll(values, v => System.MathF.Round(v, 2));
        }

        // A UIElement with a UIElementTextSetting 'text' and a FenralorButton 'button'.
        private static UIElement Labelled(GameObject parent)
        {
            var element = Add<UIElement>(parent, "Element");
            var text = Add<UIElementTextSetting>(element.gameObject, "Text", "{'id':'text'}");
            // The LocalizedText is a grandchild of the element, so GetComponentInChildren on the
            // element finds it.
            Host.SetField(text, "text", Add<LocalizedText>(text.gameObject, "Label"));
            var button = Add<Button>(element.gameObject, "Button");
            // FenralorButton sits on the same GameObject as the Button it wraps.
            Host.SetField(Configure(button.gameObject.AddComponent<FenralorButton>(), "{'id':'button'}"), "button", button);
            return element;
        }

        [Fact]
        public void BarsAndNearDeadVisualizerFollowThePlayer()
        {
            var hud = Scene();
            var fills = new List<Image>();
            // The bars fill indexes 0 to 3 of fills; the progress fill becomes index 4.
            Bar<Healthbar>(hud, fills);
            Bar<SpecialMovieBar>(hud, fills);
            var portrait = Add<UIElement>(hud, "Portrait");
            var color = Add<UIElementSpriteColorSetting>(portrait.gameObject, "Color", "{'id':'color'}");
            var face = color.gameObject.AddComponent<Image>();
            // The green channel of this Image is what Shown reads for the portrait.
            Host.SetField(color, "graphic", face);
            var vignettes = new[] { Add<Image>(hud, "Primary"), Add<Image>(hud, "Secondary") };
            // Configure sets the visualizer's Color green channel to 1.
            Set(Add<NearDeadVisualizer>(hud, "NearDead", "{'targetTag':'Tags/Player','Color':{'g':1}}"), ("Portrait", portrait), ("VignettePrimary", vignettes[0]), ("VignetteSecondary", vignettes[1]));
            var progressBar = Add<PlayerProgressBar>(hud, "Progress");
            fills.Add(Add<Image>(hud, "Fill"));
            Set(progressBar, ("healthImage", fills[4]));
            hud.SetActive(true);
            // Shown again before the player comes, as a respawned player does.
            hud.SetActive(false);
            // The bars must still find a player that only appears after this re-enable.
            hud.SetActive(true);
            var health = Health(100);
            // Its serialized values, as a scene holds them: the factory builds it.
            var special = Unbuilt<PlayerSpecialAttackService>();
            Set(special, ("canUseSpecialAttack", true));
            // The Tagged entity carries the same tag that the bars and the visualizer target.
            var player = Spawn("Player", new ILocalService[] { Tagged("Tags/Player"), health, special });
            // Thirty frames of 1/60 s give half a second for the eased fills to settle.
            Step(30);
            // Order: five fills, portrait green, primary alpha, secondary alpha.
            float[] Shown() => Rounded([.. fills.ConvertAll(f => f.fillAmount), face.color.g, vignettes[0].color.a, vignettes[1].color.a]);
            // Full health gives both health fills 1, while the empty special bar reads 0 and 0.
            // The progress fill reads 1, the portrait stays green and the vignettes stay
            // transparent.
            Assert.Equal(new[] { 1f, 1f, 0f, 0f, 1f, 1f, 0f, 0f }, Shown());

            // 80 of 100 points leaves 20% health.
            health.Harm(80);
            player.Locator.Get<PlayerSpecialAttackService>().FillSpecialBar();
            progressBar.SetProgress(0.5f);
            Step(3);
            // After three frames the health stretch is still easing down. It lies above its
            // settled value of 0.2 / 0.85 plus a margin, and below 1.
            Assert.InRange(fills[1].fillAmount, 0.2f / 0.85f + 0.01f, 0.99f);
            Step(27);
            // Health tip 0 and stretch 0.24, special full, progress 0.5, portrait green and both
            // vignette alphas 0.5.
            Assert.Equal(new[] { 0f, 0.24f, 1f, 1f, 0.5f, 0.5f, 0.5f, 0.5f }, Shown());
        }

        [Fact]
        public void SkipButtonShowsOnTapHidesWhilePausedAndSkips()
        {
            var scene = Scene();
            var element = Labelled(scene);
            // The element is hidden before start, so only a tap may show it.
            element.gameObject.SetActive(false);
            var skip = Add<SkipButton>(scene, "Skip");
            Host.SetField(skip, "button", element);
            scene.SetActive(true);
            Step();
            // A frame with no input leaves it hidden.
            Assert.False(element.gameObject.activeSelf);
            Host.Tap();
            Step();
            Assert.True(element.gameObject.activeSelf);

            Global<TimeManagerService>().SetTimeScale(0f);
            Host.PressKey(KeyCode.Space);
            Step();
            // With time stopped, Space neither sets Skip nor keeps the button shown.
            Assert.False(element.gameObject.activeSelf || skip.Skip);
            Global<TimeManagerService>().SetTimeScale(1f);
            // No frame is stepped here, so the button reappears on the time scale change itself.
            Assert.True(element.gameObject.activeSelf);
            Host.Click(element.GetComponentInChildren<Button>());
            Step();
            Assert.True(skip.Skip);
            // Added to the already active scene with no button assigned, this one starts at once.
            var quick = Add<SkipButton>(scene, "Quick");
            Host.PressKey(KeyCode.Space);
            Step();
            Assert.True(quick.Skip);
        }

        [Fact]
        public void LegalButtonsOpenTheirLinksAndRestartReloadsSceneZero()
        {
            var scene = Scene();
            var infos = new List<LinkButtonInfo>();
            // One link padded with spaces, one entry with an empty link, and one with empty text.
            foreach (var (text, link) in new[] { ("Privacy", " https://a.org/p "), ("Terms", ""), ("", "https://a.org") })
            {
                infos.Add(new LinkButtonInfo { element = Labelled(scene), text = Serialized(text), link = Serialized(link) });
            }
            Set(Add<LegalButtonManager>(scene, "Legal"), ("buttons", infos));
            scene.SetActive(true);
            Step();
            // Every label gets its text, even on entries that end up hidden.
            Assert.Equal(new[] { "Privacy", "Terms", "" }, infos.ConvertAll(i => i.element.GetComponentInChildren<LocalizedText>(true).text));
            // Only an entry with both text and link stays active.
            Assert.Equal(new[] { true, false, false }, infos.ConvertAll(i => i.element.gameObject.activeSelf));
            Host.Click(infos[0].element.GetComponentInChildren<Button>());
            Step();
            // Exactly one URL is opened, with its surrounding spaces trimmed.
            Assert.Equal(new[] { "https://a.org/p" }, Host.OpenedUrls);

            var loads = 0;
            Host.RegisterScene(0, () => loads++);
            // Kept to show that the restart replaces the global services.
            var timeManager = Global<TimeManagerService>();
            var restart = Add<Button>(scene, "Restart");
            restart.gameObject.AddComponent<RestartButton>();
            Host.Click(restart);
            Step();
            Assert.Equal(1, loads);
            // A destroyed Unity object converts to false, so the old scene root is gone.
            Assert.False(scene);
            // The global locator hands out a new TimeManagerService after the reload.
            Assert.NotSame(timeManager, Global<TimeManagerService>());
        }

        [Theory]
        [InlineData(RuntimePlatform.Android, "TAP")]
        [InlineData(RuntimePlatform.WindowsPlayer, "Press")]
        public void PlatformTextShowsThePlatformsTextElseTheDefault(RuntimePlatform platform, string expected)
        {
            // The platform is set before the scene starts, when the text is chosen.
            Host.Platform = platform;
            var scene = Scene();
            var label = Add<LocalizedText>(scene, "Label");
            // Android overrides the default "Press" with "Tap" plus the ForcedUpper effect, which
            // yields "TAP"; Windows has no override and keeps "Press".
            var json = "{'defaultText':{'value':{'text':'Press'}},'platformOverrides':[{'platform':'Android','text':{'value':{'text':'Tap','textEffect':'ForcedUpper'}}}]}";
            Set(Add<PlatformSpecificText>(scene, "Text", json), ("textField", label));
            scene.SetActive(true);
            Step();
            Assert.Equal(expected, label.text);
        }

        [Fact]
        public void QteAreaMovesMissionLocksAndDecorationsMove()
        {
            var scene = Scene();
            var area = Add<RectTransform>(scene, "Area");
            var positions = new List<RectTransform> { Add<RectTransform>(scene, "A"), Add<RectTransform>(scene, "B") };
            (positions[0].localPosition, positions[0].anchorMin, positions[1].localPosition, positions[1].anchorMax) = (Vector3.one, Vector2.one, Vector3.up, Vector2.zero);
            Set(Add<QTERandomizer>(scene, "Qte"), ("QuickTimeArea", area.gameObject), ("Positions", positions));
            var locker = Add<MissionLockerSetting>(scene, "Mission");
            (locker.Lock, locker.LevelTitle, locker.Medal) = (Add<Image>(scene, "Lock"), Add<LocalizedText>(scene, "Title"), Add<LocalizedText>(scene, "Medal"));
            locker.ImageCanvasGroup = locker.gameObject.AddComponent<CanvasGroup>();
            var pulse = Add<RectTransform>(scene, "Pulse");
            pulse.gameObject.AddComponent<SinusScale>();
            var spin = Add<RotateGO>(scene, "Spin", "{'Y_Rot':90}");
            var replay = Add<ReplayAnimationOnEnable>(scene, "Replay");
            Set(replay, ("clip", new AnimationClip { name = "Pop", length = 1f }));
            // The area is placed on activation alone, with no frame stepped.
            scene.SetActive(true);
            Assert.Contains(positions, p => p.localPosition == area.localPosition && p.anchorMin.Equals(area.anchorMin) && p.anchorMax.Equals(area.anchorMax));

            object Mission() => (locker.Lock.enabled, locker.Medal.enabled, locker.ImageCanvasGroup.alpha, locker.LevelTitle.color.a);
            locker.LockMission();
            // Locking shows the lock, hides the medal and dims the group and the title to alpha
            // 0.3.
            Assert.Equal((true, false, 0.3f, 0.3f), Mission());
            locker.UnLockMission();
            // Unlocking restores full alpha and swaps which image is shown.
            Assert.Equal((false, true, 1f, 1f), Mission());

            // The replay object's Animation holds a state named after the clip.
            var state = replay.GetComponent<Animation>()["Pop"];
            Step(10);
            var scale = pulse.localScale.x;
            Step(50);
            // The expected pulse scale 1 + (1 + sin(10t)) / 8 stays between 1 and 1.25.
            Assert.Equal(1f + (1f + Mathf.Sin(Time.time * 10f)) / 8f, pulse.localScale.x, 4);
            Assert.NotEqual(scale, pulse.localScale.x);
            // Sixty frames make one second at a Y_Rot of 90, turning forward from +Z to +X.
            Assert.True((spin.transform.forward - Vector3.right).magnitude < 0.01f);
            Assert.True(state.enabled);
            replay.gameObject.SetActive(false);
            replay.gameObject.SetActive(true);
            // Re-enabling restarts the state from normalized time 0.
            Assert.True(state.enabled && state.normalizedTime == 0f);
        }
    }
}
