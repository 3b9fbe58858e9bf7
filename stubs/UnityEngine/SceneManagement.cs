// Stand-in for Unity's namespace UnityEngine.SceneManagement: only so that the scripts' using compiles.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
