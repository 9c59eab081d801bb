// Stand-in for the Unity engine: the UI parts that the game sets (Text, Image, Button) and Font.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Font font;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>Host: a player's click, which reaches the listeners only on a shown, interactable button.</summary>
        public void Click()
        {
            if (interactable && enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (var call in listeners) call(); }
        }
    }
}
