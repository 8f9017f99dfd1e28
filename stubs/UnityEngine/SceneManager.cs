// Stand-in for the Unity engine: loads a scene by name from the build's scene list.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Replaces the scene's objects with a fresh build of the named scene.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Engine.buildScenes.TryGetValue(sceneName, out Action build))
            {
                Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to "
                    + "the build settings.");
                return;
            }
            Engine.Clear();
            build();
        }
    }
}
