// Stand-ins for Unity's SceneManager and TextMeshPro's text, so that the scripts can run.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { public static void LoadScene(string sceneName) => Engine.pending = sceneName; }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}
