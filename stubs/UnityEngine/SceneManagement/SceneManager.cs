// Stand-in for Unity's SceneManagement: one scene, whose roots the engine keeps.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects() { return EngineLoop.Roots.ToArray(); }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
