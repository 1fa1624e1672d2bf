// Stand-in engine (not Unity): UnityEngine.SceneManagement. Scenes come from the host's build list
// (Host.AddScene); a load asked for during a frame takes effect at the end of that frame.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(Engine.SceneIndexOf(sceneName), null);

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex, null);

        /// <summary>isDone turns true once the new scene is in (at the end of the frame).</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(Engine.SceneIndexOf(sceneName));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var operation = new AsyncOperation();
            Engine.RequestScene(sceneBuildIndex, operation);
            return operation;
        }
    }
}
