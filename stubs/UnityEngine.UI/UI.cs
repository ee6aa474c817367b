// Stand-in for the engine's UI components (UnityEngine.UI): a text that keeps its string and an
// image with a material. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Material material = new Material();
    }
}
