// Stand-in of the engine's UI and event parts: images, texts and buttons whose calls are stored as
// the editor stores them (target, method name, one optional argument).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<(Object target, string method, object argument)> calls = new List<(Object, string, object)>();

        /// <summary>Stores a call as the editor does: the target's method by name, with an optional argument.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            calls.Add((target, methodName, argument));

        public void Invoke()
        {
            foreach (var c in calls.ToList())
                if (c.target != null) Engine.Call(c.target, c.method, c.argument);
        }

        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (var c in calls) copy.calls.Add(((Object)Engine.MapValue(c.target, map), c.method, c.argument));
            return copy;
        }
    }
}
