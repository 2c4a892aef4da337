// Stand-in for Unity's scene loading (UnityEngine.SceneManagement.SceneManager): a scene is the
// builder that the host registered for its index with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene again;
        /// the new objects wake once the whole scene is built.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }
    }
}
