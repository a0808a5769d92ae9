// Stand-in for the Unity engine (not Unity's code): scene loading by name; the start program registers
// a builder for each scene.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Takes effect at the start of the next frame.
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => Engine.LoadScene(name);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}
