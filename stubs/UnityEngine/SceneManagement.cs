// Stands in for the Unity engine's scene management. Scenes are not written, so loading one builds
// nothing: it only becomes the active scene, and new objects belong to it.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            string sceneName = name;
            return Host.objects.Where(o => o.scene == sceneName && o.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static string activeScene = "";

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            activeScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        public static Scene GetSceneByName(string sceneName)
        {
            return new Scene { name = sceneName };
        }
    }
}
