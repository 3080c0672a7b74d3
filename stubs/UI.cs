// Stand-in for Unity's UI components (UnityEngine.UI): the members the scripts call.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Behaviour { public string text = ""; }

    public class Button : Behaviour { public bool interactable = true; }
}
