// Stand-in for Unity's UI and events (namespaces UnityEngine.UI and UnityEngine.Events): not Unity's code.
// The components hold what they show; a Button's onClick.Invoke() is a tap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ToList().ForEach(call => call());
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class RawImage : Component
    {
        public Texture texture;
    }

    public class Text : Component
    {
        public string text;
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class ScrollRect : Component
    {
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();

        // Listeners added at run time are not copied by Instantiate.
        internal override Component copy()
        {
            Button button = (Button)base.copy();
            button.onClick = new UnityEvent();
            return button;
        }
    }

    public class Dropdown : Component
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        public int value;

        public void ClearOptions()
        {
            options.Clear();
            value = 0;
        }

        public void AddOptions(List<string> options)
        {
            this.options.AddRange(options.Select(text => new OptionData { text = text }));
        }
    }
}
