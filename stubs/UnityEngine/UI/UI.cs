// Stand-in for the Unity engine's UI (not Unity's code): the widgets keep what the scripts set;
// a slider keeps its value between 0 and maxValue, as in Unity.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
    }

    public class Slider : Component
    {
        private float current;
        private float maximum = 1f;

        public float maxValue
        {
            get => maximum;
            set
            {
                maximum = value;
                current = Mathf.Clamp(current, 0f, maximum);
            }
        }

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, 0f, maximum);
        }
    }

    public class Toggle : Component
    {
        public bool isOn { get; set; }
    }

    public class Button : Component
    {
        public bool interactable { get; set; } = true;
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }
}
