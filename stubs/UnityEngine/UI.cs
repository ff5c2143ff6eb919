// Stand-in for the Unity engine: the UI components that the scripts use.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
