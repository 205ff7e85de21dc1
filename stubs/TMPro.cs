// A plain stand-in for the part of Unity's TextMeshPro (namespace TMPro) that the game's scripts call.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        string tresc;

        public string text
        {
            get => tresc;
            set => zmien(ref tresc, value, "text");
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>
    /// value is the selected option's index; -1 means nothing is selected.
    /// </summary>
    public class TMP_Dropdown : Component
    {
        public int value;
    }
}
