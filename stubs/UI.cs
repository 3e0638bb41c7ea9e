// Stand-in for Unity's UI package (UnityEngine.UI), and for UnityEngine.SceneManagement, which the
// scripts import and call nothing from: it has one empty type so that its using line resolves.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
