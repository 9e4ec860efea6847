// A plain stand-in for the Unity engine's UI, not the engine itself: the text and bars that the
// game's scripts write, for the host to show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>
    /// value stays within 0 and 1.
    /// </summary>
    public class Slider : Behaviour
    {
        float current;

        public float value
        {
            get { return current; }
            set { current = System.Math.Clamp(value, 0, 1); }
        }
    }
}
