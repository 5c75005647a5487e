// Stand-in for the Unity engine's UI: the text, bars and images the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1f;
    }

    // The value is kept between minValue and maxValue.
    public class Slider : Behaviour
    {
        public float minValue;
        float max = 1f, current;

        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = value < minValue ? minValue : value > max ? max : value; }
    }
}
