// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): the load happens at the end
// of the frame and runs the builder the host registered for that index.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            UnityHost.LoadSceneAtFrameEnd(sceneBuildIndex);
        }
    }
}
