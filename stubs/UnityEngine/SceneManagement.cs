// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loads by name or build index, swapped
// by the host at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.RequestScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.RequestScene(Host.SceneName(sceneBuildIndex));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Host.RequestSceneAsync(sceneName);
        }
    }
}
