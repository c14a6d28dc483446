// Stand-in for the Unity engine: the two UI components that src/ uses, with no drawing.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f);
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = new Color(1f, 1f, 1f);
    }
}
