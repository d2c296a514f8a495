// Stands in for the Unity engine's UI: it keeps the values set on it and draws nothing.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
