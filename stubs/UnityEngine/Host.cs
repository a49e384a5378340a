// NOT a Unity type: the stand-in's entry for a host (example, tests) doing the Unity player's and devices' part.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // One frame: Start, FixedUpdate, clicks, Update (Animation too), coroutines, LateUpdate, end of frame (routines, destruction).
        public static void Step(float deltaTime = 1f / 60f) => Engine.Step(deltaTime);

        // Axes hold until changed; a key, a mouse button release, a tap or a click holds during the next step only.
        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
        public static void PressKey(KeyCode key) => Input.next.Add(key);
        public static void ReleaseMouseButton(int button) => Input.next.Add(button);
        public static void Tap(int touchCount = 1) => Input.nextTouches = touchCount;
        // A click on a UI Button, delivered in the next step as the EventSystem does: first in the Update pass.
        public static void Click(UI.Button button) => Input.next.Add(button);

        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool QuitRequested { get; set; }
        public static List<string> OpenedUrls { get; } = new List<string>();

        public static void RegisterScene(int buildIndex, Action build) => SceneManager.scenes[buildIndex] = build;

        // An asset, not in the scene: it and its children get no messages, ever.
        public static GameObject CreatePrefab(string name) => new GameObject(name) { asset = true };

        // Sets a (private or public, possibly inherited) field, as Unity's scene loader does.
        public static void SetField(object target, string fieldName, object value)
        {
            for (var t = target.GetType(); t is not null; t = t.BaseType)
            {
                var f = t.GetField(fieldName, Engine.Members);
                if (f is null) continue;
                f.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().FullName, fieldName);
        }

        // A fresh player: objects gone (no messages); input, time, scenes, the Host's settings (not ResourcesFolder) as new.
        public static void Reset()
        {
            Engine.Reset();
            Resources.cache.Clear();
            Input.axes.Clear();
            Input.nextTouches = 0;
            Input.next.Clear();
            Input.Frame(false);
            Time.Reset();
            QuitRequested = false;
            OpenedUrls.Clear();
            SceneManager.scenes.Clear();
            Platform = RuntimePlatform.WindowsPlayer;
        }
    }
}
