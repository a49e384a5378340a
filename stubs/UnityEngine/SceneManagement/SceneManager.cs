// Stand-in for Unity's SceneManager: loads the scenes given to Host.RegisterScene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        // Destroys at once (with OnDisable/OnDestroy) every scene object not kept by DontDestroyOnLoad, then builds.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!scenes.TryGetValue(sceneBuildIndex, out var build))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded: not registered.");
                return;
            }
            foreach (var go in Engine.objects.ToArray())
                if (!go.dead && go.transform.p is null && !go.asset && !go.keep) Engine.Kill(go);
            build();
        }
    }
}
