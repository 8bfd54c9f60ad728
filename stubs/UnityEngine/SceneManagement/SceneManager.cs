// Stand-in for the Unity engine (not Unity itself): SceneManager. A scene is what the host
// registered under its name; LoadScene swaps to it at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { sceneName = Engine.ActiveScene }; }
    }
}
