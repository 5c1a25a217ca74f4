// Stand-in for Unity's scene manager: the host builds a scene's objects when sceneLoaded is raised.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        private static Scene active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys the active scene's objects, then makes the named scene active.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject obj in GameObject.all.ToArray())
                Object.Destroy(obj);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
