// Stands in for the Unity engine's scene loading (UnityEngine.SceneManagement): it records the scene
// asked for, and the host loads it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int activeBuildIndex;
        public static int? requestedScene;

        public static void LoadScene(int sceneBuildIndex)
        {
            requestedScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeBuildIndex };
        }
    }
}
