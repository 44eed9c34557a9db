// Stand-in, not Unity's code: loading scenes. A scene is built by the builder that the host
// registered under its name; a scene with none, like the menu, only becomes the active scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        // with no parents, every object of the scene is a root
        public GameObject[] GetRootGameObjects() => Engine.objects.ToArray();
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "", pending;

        /// <summary>For the host: builds the named scene's objects as the editor would hold them.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        // takes place at the start of the next frame
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation { isDone = true, progress = 1f };
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            throw new NotSupportedException("this stand-in has no list of scenes by build index");

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending;
            pending = null;
            Engine.Clear();
            Engine.Report("scene " + active + " loaded");
            if (!builders.TryGetValue(active, out Action build)) return;
            Engine.loading = true;
            build();
            Engine.loading = false;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.activeSelf) Engine.Activate(go);
        }
    }
}
