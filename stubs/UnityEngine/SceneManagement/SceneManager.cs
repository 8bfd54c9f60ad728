// Stand-in for the Unity engine (not Unity itself): SceneManager. A scene is what the host
// registered under its name; LoadScene swaps to it at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        public string name { get { return sceneName; } }
        public int buildIndex { get { return 0; } }
        public bool IsValid() { return sceneName != null; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.RequestScene(sceneName); return new AsyncOperation(); }
        public static Scene GetActiveScene() { return new Scene { sceneName = Engine.ActiveScene }; }
    }
}
