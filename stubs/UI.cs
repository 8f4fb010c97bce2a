// Stands in for the Unity engine's UI components (UnityEngine.UI).
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Material material;
    }

    public class Button : Component
    {
        public Image image => GetComponent<Image>();
    }

    public class Text : Component
    {
        public string text;
    }
}
