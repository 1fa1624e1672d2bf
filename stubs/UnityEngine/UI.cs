// Stand-in engine (not Unity): UnityEngine.UI components (Graphic, Text, Image, Slider, Button,
// SpriteState, Canvas). They only keep their values; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Behaviour
    {
        private float maximum = 1f;
        private float current;

        public float maxValue
        {
            get => maximum;
            set { maximum = value; this.value = current; }
        }

        /// <summary>Kept between 0 and maxValue, as Unity's slider does.</summary>
        public float value
        {
            get => current;
            set => current = value < 0f ? 0f : (value > maximum ? maximum : value);
        }
    }

    public struct SpriteState
    {
        public Sprite pressedSprite { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
    }
}
