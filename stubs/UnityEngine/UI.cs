// Stand-in, not Unity's code: the UnityEngine.UI members that src/ calls.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount;
    }

    public class Toggle : Behaviour
    {
        bool on;

        /// <summary>Raised when isOn changes; the scene wires it to its handlers.</summary>
        public event Action<bool> onValueChanged;

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}
