// Stand-in for the Unity engine's UI (UnityEngine.UI): graphics with a colour, texts, raw images
// and input fields. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public Graphic placeholder;
        public Text textComponent;
    }
}
