// Stand-in for UnityEngine.UI's Text and UnityEngine.SceneManagement's SceneManager: a text is only its
// string, and a scene load is done by Engine at the end of the frame through the host's scene builder.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
