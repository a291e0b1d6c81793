// Stand-in for Unity's UI (UnityEngine.UI): texts, images and an input field that keep their values;
// nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    // The typed text shows in the field's child Text, as Unity's does.
    public class InputField : Behaviour
    {
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                this.value = value;
                gameObject.transform.GetChild(0).GetComponent<Text>().text = value;
            }
        }
    }
}
