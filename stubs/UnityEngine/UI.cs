// Stand-in for the Unity engine: the UI components the game writes to.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}
