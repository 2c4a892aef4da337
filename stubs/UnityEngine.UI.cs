// Stand-in for Unity's UI components (UnityEngine.UI Text, Image, Button): nothing is drawn; each
// keeps what the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }
}
