// Stand-in for the Unity engine's UnityEngine.SceneManagement namespace: the scripts only name it in using lines
// (scenes load through Application.LoadLevelAsync), so it holds one internal empty class for the namespace to resolve.
namespace UnityEngine.SceneManagement
{
    internal class SceneManagementNamespace { }
}
