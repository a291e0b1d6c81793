// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the scene named is built anew by
// the host's builder for that name at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
