// Stand-in for Unity's UI components (UnityEngine.UI): the values the game's scripts read and set.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }
    public class Button : Behaviour { public bool interactable = true; }

    public class Slider : Behaviour
    {
        float current;
        /// <summary>Kept in 0..1.</summary>
        public float value { get => current; set => current = Math.Clamp(value, 0f, 1f); }
    }
}
