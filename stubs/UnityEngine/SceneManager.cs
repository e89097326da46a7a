// Stand-in for the Unity engine: scene loading. The scenes' contents come from the host.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Stand-in only: the host builds the named scene, as Unity would read its scene file.
        public static Action<string> builder;
        static string activeScene = "";

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        public static void LoadScene(string sceneName)
        {
            EngineLoop.Unload();
            activeScene = sceneName;
            builder(sceneName);
        }
    }
}
