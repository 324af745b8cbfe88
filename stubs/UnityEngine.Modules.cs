// A stand-in for the Unity engine's UI and scene modules, as in UnityEngine.cs.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene builders that the start hands over, by build index.
        public static System.Action[] scenes;

        public static void LoadScene(int sceneBuildIndex)
        {
            // Loads at once; Unity waits until the next frame.
            Object.objects.RemoveAll(g => !g.kept);
            int kept = Object.objects.Count;
            scenes[sceneBuildIndex]();
            foreach (var g in Object.objects.Skip(kept).ToList()) g.SendMessage("Awake", null);
        }
    }
}
