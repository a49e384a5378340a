/*
 * Builds the scene in code, in a fixed order. First comes a flow layer stack whose base canvas
 * holds one "Fight" state naming the services it runs. Next the global SpawnService spawns the
 * camera, the player and three enemies, and a level object's WaveService is told of each enemy.
 * Last comes a HUD of bars, score and combo fields, a movement hint, a skip button and four
 * control buttons. Objects whose components need their fields filled before they wake are created
 * inactive, filled through Host.SetField or JSON, and only then activated. The public fields hand
 * the spawned instances and HUD parts to the program loop.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Flow;
using Fenralor.Utils.Injection;
using Fenralor.Utils.Services;
using Game;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scene Unity would load, built in code: the engine and its scene files are not here. It
    /// places the objects and sets their serialized fields, and no more.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// The LocalServices of the spawned player instance, not of its prefab.
        /// </summary>
        public LocalServices Player;
        public WaveService Wave;
        /// <summary>
        /// In spawn order. The "hit" and "hurt" commands take the first alive entry.
        /// </summary>
        public readonly List<LocalServices> Enemies = new List<LocalServices>();
        public GodsProgressSetting HealthBar, SpecialBar;
        public LocalizedText Score, Delta;
        public readonly List<ComboDisplayField> Combos = new List<ComboDisplayField>();
        public GameObject MovementHint;
        public SkipButton Skip;
        public Button Attack, HeavyAttack, SpecialAttack, Defend;

        public Scene()
        {
            var canvas = Configure(ScriptableObject.CreateInstance<FlowCanvas>(), "{}");
            canvas.name = "Game";
            // The state's runnableServices are given by full type name in the JSON.
            canvas.AddNode(Configure(new FlowState(), "{'name':'Fight','runnableServices':['Game.HealthPickupSpawnerService','Game.RespawnMonitoringService']}"));
            var flow = Inactive("FlowLayerStack", null);
            // The base layer is set while the object is inactive, so the stack already has it when
            // SetActive(true) wakes it.
            Host.SetField(flow.AddComponent<FlowLayerStack>(), "baseLayer", canvas);
            flow.SetActive(true);

            // A single injector serves every spawn and the final injection of the HUD.
            var injector = new InterfaceInjector(GlobalServiceLocator.Instance);
            var spawner = GlobalServiceLocator.Instance.Get<SpawnService>();
            var camera = Prefab("Camera", null, Tagged("Tags/Camera"));
            spawner.RequestSpawnEntity(camera, new Vector3(0, 8, -10), Quaternion.identity, injector);

            var targeting = ScriptableObject.CreateInstance<Fenralor.Utils.Nodes.NodeCanvas>();
            // The player's behaviour canvas has one targeting node looking for the antagonist tag.
            // Prefab attaches it through a StateActivator.
            targeting.AddNode(Configure(new PlayerCombatTargeting(), "{'targetTag':'Tags/Antagonist'}"));
            // The player starts with 10 health points. The Serialized services carry only field
            // values: when LocalServices builds a type through a factory, it copies these values
            // onto the built service; otherwise it keeps the uninitialized object itself.
            var player = Prefab("Player", targeting, Tagged("Tags/Player"), Configure(new HealthService(), "{'healthPoints':10}"),
                Serialized<PlayerSpecialAttackService>("{'canUseSpecialAttack':true}"), Serialized<DefendModifierService>("{}"),
                Serialized<PlayerTargetAssistTargetProvider>("{'targetTag':'Tags/Antagonist'}"));
            // Keeps the spawned instance's LocalServices, whose locator the program queries.
            this.Player = spawner.RequestSpawnPlayer(player, Vector3.zero, Quaternion.identity, injector).GetComponent<LocalServices>();

            var level = Inactive("Level", null);
            // The services list is set while the object is inactive, so LocalServices.Awake sees
            // the WaveService as configured when the object activates.
            Host.SetField(level.AddComponent<LocalServices>(), "services", new List<ILocalService> { new WaveService() });
            level.SetActive(true);
            // Read after activation, so this is the WaveService instance that the level's
            // LocalServices holds.
            this.Wave = level.GetComponent<LocalServices>().Locator.Get<WaveService>();
            // Enemies have 3 health points and no behaviour canvas.
            var enemy = Prefab("Enemy", null, Tagged("Tags/Antagonist"), Configure(new HealthService(), "{'healthPoints':3}"));
            foreach (var position in new[] { new Vector3(-2, 0, 3), new Vector3(2, 0, 3), new Vector3(0, 0, 6) })
            {
                var instance = spawner.RequestSpawnEntity(enemy, position, Quaternion.identity, injector).GetComponent<LocalServices>();
                this.Enemies.Add(instance);
                // Each enemy is added to the wave, so its entity count starts at three.
                this.Wave.AddHostile(instance.Locator.Get<Entity>());
            }

            // The HUD root is active; children made by Inactive stay off until each one is
            // activated.
            var hud = new GameObject("HUD");
            this.HealthBar = Bar<Healthbar>(hud);
            this.SpecialBar = Bar<SpecialMovieBar>(hud);
            this.Score = TextElement("Score", hud, out var score);
            this.Delta = TextElement("Delta", hud, out var delta);
            var scoreField = Inactive("ScoreField", hud);
            // The score field gets the UIElements that TextElement returned, so the Score and
            // Delta texts are the ones Print reads.
            Host.SetField(scoreField.AddComponent<UIElementScoreField>(), "currentScoreField", score);
            Host.SetField(scoreField.GetComponent<UIElementScoreField>(), "deltaScoreField", delta);
            Host.SetField(scoreField.AddComponent<ScoreDisplay>(), "scoreDisplay", scoreField.AddComponent<UIElement>());
            var combos = new List<ComboFieldInfo>();
            // One display per tracker type, labelled by the paired text. These displays are
            // created inactive and are not activated here, so Print lists one only once it becomes
            // active.
            foreach (var (tracker, text) in new[] { (typeof(NormalComboTracker), "streak"), (typeof(MultiHitTracker), "multi-hit"), (typeof(FlawlessKillTracker), "flawless") })
            {
                var display = Inactive(text, scoreField).AddComponent<ComboDisplayField>();
                foreach (var field in new[] { "comboText", "valueText" })
                {
                    // Label objects are active children, so GetComponentsInChildren in Print finds
                    // their texts.
                    var label = new GameObject(field);
                    label.transform.parent = display.transform;
                    Host.SetField(display, field, label.AddComponent<LocalizedText>());
                }
                // Names the tracker by its full type name. For MultiHitTracker, the comboText
                // becomes "multi-hit".
                var info = Configure(new ComboFieldInfo(), "{'trackerType':{'typeName':'" + tracker.FullName + "'},'comboText':{'value':{'text':'" + text + "'}}}");
                Host.SetField(info, "displayField", display);
                combos.Add(info);
                this.Combos.Add(display);
            }
            // The combo settings are in place before the score field activates.
            Host.SetField(scoreField.AddComponent<UIElementComboField>(), "settings", combos);
            scoreField.SetActive(true);

            this.MovementHint = new GameObject("MovementHint");
            this.MovementHint.transform.parent = hud.transform;
            var checker = Inactive("MovementChecker", hud);
            // The checker receives the hint object before it is activated.
            Host.SetField(checker.AddComponent<MovementChecker>(), "MovementArea", this.MovementHint);
            checker.SetActive(true);

            var skipButton = Inactive("SkipButton", hud);
            Host.SetField(skipButton.AddComponent<FenralorButton>(), "button", skipButton.AddComponent<Button>());
            var skip = Inactive("Skip", hud);
            // SkipButton points at a UIElement on the separate button object, which also carries
            // the Button and FenralorButton.
            this.Skip = skip.AddComponent<SkipButton>();
            Host.SetField(this.Skip, "button", skipButton.AddComponent<UIElement>());
            skip.SetActive(true);

            // Each button's name is also the input its PlayerControlButton sends.
            this.Attack = HudButton(hud, "Attack");
            this.HeavyAttack = HudButton(hud, "HeavyAttack");
            this.SpecialAttack = HudButton(hud, "SpecialAttack");
            this.Defend = HudButton(hud, "Defend");
            // Runs last, after every HUD child exists.
            injector.Inject(hud);
        }

        private static T Configure<T>(T target, string json)
        {
            // Every single quote becomes a double quote, so no JSON value here may contain an
            // apostrophe. Fields absent from the JSON keep their current values.
            JsonUtility.FromJsonOverwrite(json.Replace('\'', '"'), target);
            return target;
        }

        /// <summary>
        /// A configured service that its factory builds: the scene only holds its serialized values.
        /// </summary>
        private static T Serialized<T>(string json)
        {
            // GetUninitializedObject runs no constructor or field initializer, so any field not
            // named in the JSON keeps its default value.
            return Configure((T)RuntimeHelpers.GetUninitializedObject(typeof(T)), json);
        }

        private static Entity Tagged(string tag)
        {
            var entity = new Entity();
            Host.SetField(entity, "tags", new List<string> { tag });
            return entity;
        }

        private static GameObject Prefab(string name, Fenralor.Utils.Nodes.NodeCanvas behaviour, params ILocalService[] services)
        {
            // Every prefab gets an Animator and a LocalServices holding a copy of the given
            // services. A StateActivator is added only when a canvas is given.
            var prefab = Host.CreatePrefab(name);
            prefab.AddComponent<Animator>();
            if (behaviour != null)
            {
                Host.SetField(prefab.AddComponent<StateActivator>(), "canvas", behaviour);
            }
            Host.SetField(prefab.AddComponent<LocalServices>(), "services", new List<ILocalService>(services));
            return prefab;
        }

        private static GameObject Inactive(string name, GameObject parent)
        {
            var gameObject = new GameObject(name);
            // Deactivated before being parented, so components added later do not wake until
            // SetActive(true).
            gameObject.SetActive(false);
            if (parent != null)
            {
                gameObject.transform.parent = parent.transform;
            }
            return gameObject;
        }

        private static GodsProgressSetting Bar<T>(GameObject hud) where T : Godbar
        {
            // The Tip and Stretch images sit on children that stay inactive. The bar targets the
            // player tag, and the returned setting is what Print reads for progress.
            var bar = Inactive(typeof(T).Name, hud);
            var setting = bar.AddComponent<GodsProgressSetting>();
            Host.SetField(setting, "tip", Inactive("Tip", bar).AddComponent<Image>());
            Host.SetField(setting, "stretch", Inactive("Stretch", bar).AddComponent<Image>());
            Configure(bar.AddComponent<T>(), "{'targetTag':'Tags/Player'}");
            Host.SetField(bar.GetComponent<T>(), "progress", bar.AddComponent<UIElement>());
            bar.SetActive(true);
            return setting;
        }

        private static LocalizedText TextElement(string name, GameObject hud, out UIElement element)
        {
            // Active at once, since its components take only references set right here.
            var gameObject = new GameObject(name);
            gameObject.transform.parent = hud.transform;
            element = gameObject.AddComponent<UIElement>();
            var text = gameObject.AddComponent<LocalizedText>();
            Host.SetField(gameObject.AddComponent<UIElementTextSetting>(), "text", text);
            return text;
        }

        private static Button HudButton(GameObject hud, string input)
        {
            var gameObject = Inactive(input, hud);
            var button = gameObject.AddComponent<Button>();
            // The input string is also the object's name.
            Configure(gameObject.AddComponent<PlayerControlButton>(), "{'input':'" + input + "'}");
            gameObject.SetActive(true);
            return button;
        }
    }
}
