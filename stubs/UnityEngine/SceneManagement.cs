// Stand-in for UnityEngine.SceneManagement: a load happens at the end of the frame (see Engine).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.RequestLoadAsync(sceneBuildIndex); }
    }
}
