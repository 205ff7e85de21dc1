// A plain stand-in for the part of Unity's UI (namespace UnityEngine.UI) that the game's scripts call:
// widgets hold their values, and a change a player would see is written out by Silnik.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string tresc;

        public string text
        {
            get => tresc;
            set => zmien(ref tresc, value, "text");
        }
    }

    public class Image : Component
    {
        Color kolor = new Color(1, 1, 1);

        public Color color
        {
            get => kolor;
            set => zmien(ref kolor, value, "colour");
        }
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}
