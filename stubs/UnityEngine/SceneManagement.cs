// Stand-in for UnityEngine.SceneManagement: a scene load is done at the end of the frame by the
// engine loop (Single destroys the scene's objects but DontDestroyOnLoad ones), then the player
// builds the named scene's objects.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static string _activeScene;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => EngineLoop.LoadScene(sceneName, mode);

        public static Scene GetActiveScene() => new Scene { name = _activeScene };

        public static Scene GetSceneByName(string name) => name == _activeScene ? GetActiveScene() : default;

        internal static void SetActiveScene(string inName) => _activeScene = inName;
    }
}
