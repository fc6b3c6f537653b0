// Stands in for the Unity engine: UI text and scene loading; nothing is drawn or built.

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        // Not the engine's.
        public static readonly List<int> loadedScenes = new();

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
            {
                loadedScenes.Clear();
            }
            loadedScenes.Add(sceneBuildIndex);
        }
    }
}
